// Stand-in for ILRuntime's interpreter stack (ILRuntime.Runtime.Stack, ILRuntime.Runtime.Intepreter):
// a slot holds a primitive inline (Value, ValueLow) or an index into the managed object list, or
// refers to a field, a static field, an array element or another slot. Generated CLR bindings
// read and write slots through these helpers.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ILRuntime.CLR.TypeSystem;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Stack
{
    public enum ObjectTypes
    {
        Null,
        Integer,
        Long,
        Float,
        Double,
        StackObjectReference,
        StaticFieldReference,
        Object,
        FieldReference,
        ArrayReference,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct StackObject
    {
        public ObjectTypes ObjectType;
        public int Value;
        public int ValueLow;

        public static unsafe object ToObject(StackObject* esp, AppDomain appdomain, IList<object> mStack)
        {
            switch (esp->ObjectType)
            {
                case ObjectTypes.Integer:
                    return esp->Value;
                case ObjectTypes.Long:
                    return *(long*)&esp->Value;
                case ObjectTypes.Float:
                    return *(float*)&esp->Value;
                case ObjectTypes.Double:
                    return *(double*)&esp->Value;
                case ObjectTypes.StackObjectReference:
                    return ToObject(*(StackObject**)&esp->Value, appdomain, mStack);
                case ObjectTypes.Object:
                    return mStack[esp->Value];
                case ObjectTypes.FieldReference:
                    {
                        object obj = mStack[esp->Value];
                        if (obj is ILRuntime.Runtime.Intepreter.ILTypeInstance)
                            return ((ILRuntime.Runtime.Intepreter.ILTypeInstance)obj)[esp->ValueLow];
                        return ((CLRType)appdomain.GetType(obj.GetType())).GetFieldValue(esp->ValueLow, obj);
                    }
                case ObjectTypes.StaticFieldReference:
                    {
                        IType t = appdomain.GetType(esp->Value);
                        if (t is ILType)
                            return ((ILType)t).StaticInstance[esp->ValueLow];
                        return ((CLRType)t).GetFieldValue(esp->ValueLow, null);
                    }
                case ObjectTypes.ArrayReference:
                    return ((Array)mStack[esp->Value]).GetValue(esp->ValueLow);
                default:
                    return null;
            }
        }
    }
}

namespace ILRuntime.Runtime.Intepreter
{
    using ILRuntime.Runtime.Stack;

    public class ILIntepreter
    {
        public AppDomain AppDomain { get; }
        // Objects that slots of this interpreter's stack refer to by index.
        public List<object> ManagedStack { get; } = new List<object>();

        public ILIntepreter(AppDomain domain)
        {
            AppDomain = domain;
        }

        public static unsafe StackObject* Minus(StackObject* a, int b)
        {
            return a - b;
        }

        // Empties a slot; its managed object is dropped when it is the last one.
        public unsafe void Free(StackObject* esp)
        {
            if (esp->ObjectType >= ObjectTypes.Object)
            {
                if (esp->Value == ManagedStack.Count - 1)
                    ManagedStack.RemoveAt(esp->Value);
                else if (esp->ObjectType == ObjectTypes.Object && esp->Value < ManagedStack.Count)
                    ManagedStack[esp->Value] = null;
            }
            esp->ObjectType = ObjectTypes.Null;
            esp->Value = 0;
            esp->ValueLow = 0;
        }

        // Writes obj into the slot at esp and returns the slot after it.
        public static unsafe StackObject* PushObject(StackObject* esp, IList<object> mStack, object obj, bool isBox = false)
        {
            if (obj == null)
            {
                esp->ObjectType = ObjectTypes.Null;
                esp->Value = 0;
                esp->ValueLow = 0;
            }
            else if (!isBox && obj is int)
            {
                esp->ObjectType = ObjectTypes.Integer;
                esp->Value = (int)obj;
            }
            else if (!isBox && obj is bool)
            {
                esp->ObjectType = ObjectTypes.Integer;
                esp->Value = (bool)obj ? 1 : 0;
            }
            else if (!isBox && obj is long)
            {
                esp->ObjectType = ObjectTypes.Long;
                *(long*)&esp->Value = (long)obj;
            }
            else if (!isBox && obj is float)
            {
                esp->ObjectType = ObjectTypes.Float;
                *(float*)&esp->Value = (float)obj;
            }
            else if (!isBox && obj is double)
            {
                esp->ObjectType = ObjectTypes.Double;
                *(double*)&esp->Value = (double)obj;
            }
            else
            {
                esp->ObjectType = ObjectTypes.Object;
                esp->Value = mStack.Count;
                mStack.Add(obj);
            }
            return esp + 1;
        }

        // Follows a slot that refers to another slot.
        public static unsafe StackObject* GetObjectAndResolveReference(StackObject* esp)
        {
            while (esp->ObjectType == ObjectTypes.StackObjectReference)
                esp = *(StackObject**)&esp->Value;
            return esp;
        }
    }

    // An object of a script type: its fields by index, and the host object standing for it.
    public class ILTypeInstance
    {
        protected object[] fields;

        public ILType Type { get; }
        public object CLRInstance { get; set; }

        public ILTypeInstance(ILType type, bool initializeCLRInstance = true)
            : this(type, type.FieldCount)
        {
            if (initializeCLRInstance)
                CLRInstance = this;
        }

        // The static fields of a script type.
        internal ILTypeInstance(ILType type, int fieldCount)
        {
            Type = type;
            fields = new object[fieldCount];
        }

        public object this[int index]
        {
            get { return fields[index]; }
            set { fields[index] = value; }
        }
    }
}
