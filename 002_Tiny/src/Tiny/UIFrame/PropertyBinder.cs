/*
 * A view's links to the BindableProperty members of its view model. Add records a handler for the
 * model field or property of that name; Bind attaches every recorded handler to a model's
 * properties and Unbind detaches them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Tiny.UIFrame
{
    public class PropertyBinder<T> where T : ViewModelBase
    {
        private readonly List<Action<T>> m_Binders = new List<Action<T>>();
        private readonly List<Action<T>> m_Unbinders = new List<Action<T>>();

        public void Add<TProperty>(string name, BindableProperty<TProperty>.ValueChangedHandler valueChangedHandler)
        {
            m_Binders.Add(model => GetProperty<TProperty>(model, name).OnValueChanged += valueChangedHandler);
            m_Unbinders.Add(model => GetProperty<TProperty>(model, name).OnValueChanged -= valueChangedHandler);
        }

        public void Bind(T model)
        {
            foreach (Action<T> binder in m_Binders)
            {
                binder(model);
            }
        }

        public void Unbind(T model)
        {
            foreach (Action<T> unbinder in m_Unbinders)
            {
                unbinder(model);
            }
        }

        private static BindableProperty<TProperty> GetProperty<TProperty>(T model, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field = model.GetType().GetField(name, flags);
            if (field != null)
            {
                return (BindableProperty<TProperty>)field.GetValue(model);
            }

            PropertyInfo property = model.GetType().GetProperty(name, flags);
            if (property == null)
            {
                throw new MissingMemberException(model.GetType().Name, name);
            }

            return (BindableProperty<TProperty>)property.GetValue(model);
        }
    }
}
