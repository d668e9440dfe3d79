// Stand-in for ILRuntime's MonoBehaviour cross-binding adaptor (global MonoBehaviourAdapter): lets a
// script class stand on a GameObject as an Adaptor component that carries the script object.
// Under this reflection-based AppDomain script classes are ordinary types, so the game's
// AddComponent/GetComponent redirections that create adaptors are registered but not used.
using System;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using UnityEngine;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

public class MonoBehaviourAdapter : CrossBindingAdaptor
{
    public override Type BaseCLRType
    {
        get { return typeof(MonoBehaviour); }
    }

    public override Type AdaptorType
    {
        get { return typeof(Adaptor); }
    }

    public override object CreateCLRInstance(AppDomain appdomain, ILTypeInstance instance)
    {
        return new Adaptor { AppDomain = appdomain, ILInstance = instance };
    }

    public class Adaptor : MonoBehaviour, CrossBindingAdaptorType
    {
        public ILTypeInstance ILInstance { get; set; }
        public AppDomain AppDomain { get; set; }

        // Unity calls this before ILInstance is set; the game calls it again once it is. Runs the
        // script's Awake on the script object the instance carries.
        public void Awake()
        {
            if (ILInstance == null || AppDomain == null)
                return;
            object script = ILInstance.CLRInstance;
            Type scriptType = ILInstance.Type.TypeForCLR;
            if (script != null && scriptType.IsInstanceOfType(script))
                AppDomain.Invoke(scriptType.FullName, "Awake", script);
        }
    }
}
