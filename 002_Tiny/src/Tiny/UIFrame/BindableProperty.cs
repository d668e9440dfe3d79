/*
 * Wraps a value and calls OnValueChanged with the old and new value. Value notifies only when the
 * value differs, while SetValue always notifies.
 */
using UnityEngine;


namespace Tiny.UIFrame
{
    public class BindableProperty<T>
    {
        public delegate void ValueChangedHandler(T oldValue, T newValue);
        public ValueChangedHandler OnValueChanged;

        private T _value;
        public T Value
        {
            get { return _value; }
            set
            {
                // Static object.Equals handles null on either side; for example, storing 5 over 5
                // raises nothing.
                if (!Equals(_value, value))
                {
                    T old = _value;
                    _value = value;
                    ValueChanged(old, _value);
                }
            }
        }

        void ValueChanged(T oldValue, T newValue)
        {
            // The delegate is null when no listener is attached, and then nothing is called.
            if (OnValueChanged != null)
            {
                OnValueChanged(oldValue, newValue);
            }
        }


        public override string ToString()
        {
            if (Value == null)
            {
                return "null";
            }

            return Value.ToString();
        }

        /// <summary>
        /// There is no equality check here, so listeners hear even a repeat of the current value.
        /// </summary>
        public void SetValue(T value)
        {
            T old = _value;
            _value = value;
            ValueChanged(old, _value);
        }
    }
}
