/*
 * Marks a field with the child path, relative to its enclosing node, at which the injector finds
 * the field's object.
 */
using System;
using UnityEngine;

namespace Tiny.UIFrame{
    //标记UI部件路径的特性
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class UIPath : Attribute{
        public UIPath(string uIpath){
            UiPath = uIpath;
        }

        public UIPath(){ }

        public string UiPath;
    }
}
