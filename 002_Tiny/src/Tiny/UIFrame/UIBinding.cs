/*
 * Records links that copy a value from a source object's field onto a property of a target object,
 * and replays them on demand. ToBind appends one link per call, duplicates included.
 * UpdateBindValue walks the links in the order they were added, reading each field and writing it
 * to its property. UIValueBind marks a field with a type and a field name, and the injector leaves
 * such fields unfilled.
 */
using System.Collections.Generic;
using System.Reflection;
using FastReflectionLib;
using UnityEngine;

namespace Tiny.UIFrame{
    public class BindValue{
        public object fatherObj;
        public PropertyInfo propertyInfo;
        public object monComponent;
        public FieldInfo fieldInfo;

        public BindValue(object _fatherObj, PropertyInfo _propertyInfo, object _monComponent, FieldInfo _fieldInfo){
            fatherObj = _fatherObj;
            propertyInfo = _propertyInfo;
            monComponent = _monComponent;
            fieldInfo = _fieldInfo;
        }
    }

    public abstract class UIBind : MonoBehaviour, InjectInterface{
        private readonly List<BindValue> fieldList = new List<BindValue>();

        public GameObject obj { get; set; }
        public virtual void OnInjectComplete(List<object> components){ }

        public void ToBind(object fatherObj, PropertyInfo propertyInfo, object key, FieldInfo value){
            fieldList.Add(new BindValue(fatherObj, propertyInfo, key, value));
        }

        public void UpdateBindValue(){
            for (var i = 0; i < fieldList.Count; i++){
                var value = fieldList[i];
                // Nothing is cached: the field is read afresh on every call, so each call pushes
                // the current values.
                value.propertyInfo.FastSetValue(value.monComponent, value.fieldInfo.FastGetValue(value.fatherObj));
            }
        }
    }

    //对某个字段进行标记
    [System.AttributeUsage(System.AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class UIValueBind : System.Attribute{
        public System.Type type;
        public string fieldName;

        public UIValueBind(System.Type _type, string _fieldName){
            type = _type;
            fieldName = _fieldName;
        }
    }
}
