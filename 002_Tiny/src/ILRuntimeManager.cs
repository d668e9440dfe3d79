/*
 * Loads the hot-update script assembly into an ILRuntime AppDomain and prepares the domain so
 * interpreted code can work with Unity. Init creates the domain and starts a coroutine on
 * GameManager. The coroutine reads the dll and pdb from StreamingAssets, hands both to
 * LoadHotFixAssembly and then invokes the script entry OnRegister. A successful load registers the
 * MonoBehaviour adapter, redirects generic GameObject.AddComponent and GetComponent to handlers
 * that understand script components, and registers delegate signatures, convertors and the
 * generated CLR bindings. Dispose calls the script's OnDispose, so Init must have run first.
 */
using Assets.Sources.Views;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.Mono.Cecil.Cil;
using ILRuntime.Mono.Cecil.Pdb;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Generated;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ProtoVO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Tiny;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

public class ILRuntimeManager : Tiny.Utility.Singleton<ILRuntimeManager>
{
    /// <summary>
    /// Null until Init runs. A LoadHotFixAssembly call before that fails inside its try and is
    /// reported as a load failure, while Dispose would throw.
    /// </summary>
    public AppDomain appdomain;
    private MemoryStream fs;
    private MemoryStream p;

    public void Init()
    {
        appdomain = new AppDomain();

        // Init returns at once and the assembly is loaded frames later, so script code is not
        // available right after this call.
        MonoSingleton<GameManager>.Instance.StartCoroutine(CheckHotUpdate());
    }

    private IEnumerator CheckHotUpdate()
    {
        var dllPath = Application.streamingAssetsPath + "/HotFix_Project.dll";
        WWW www = new WWW(dllPath);
        while (!www.isDone)
        {
            yield return null;
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
        }

        byte[] dll = www.bytes;
        www.Dispose();

        // The pdb is read the same way after the dll; both byte arrays are needed because the load
        // reads symbols from the second stream.
        var pdbPath = Application.streamingAssetsPath + "/HotFix_Project.pdb";
        www = new WWW(pdbPath);
        while (!www.isDone)
        {
            yield return null;
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
        }

        byte[] pdb = www.bytes;
        www.Dispose();

        // OnRegister is invoked after this whether or not loading succeeded, since
        // LoadHotFixAssembly reports failure only through the log.
        LoadHotFixAssembly(dll, pdb);

        //热更入口
        appdomain.Invoke("HotFix_Project.MainEntrance", "OnRegister", null);

    }

    public void LoadHotFixAssembly(byte[] dll, byte[] pdb)
    {
        fs = new MemoryStream(dll);
        p = new MemoryStream(pdb);
        try
        {
            // Symbols are read from the pdb stream through PdbReaderProvider. Any exception is
            // caught and logged, and the early return skips InitializeILRuntime. The domain then
            // has no adapter, redirections, delegate registrations or bindings.
            appdomain.LoadAssembly(fs, p, new PdbReaderProvider());
        }
        catch
        {
            Debug.LogError("加载热更DLL失败，请确保已经编译过热更DLL");
            return;
        }
        InitializeILRuntime();
    }

    void InitializeILRuntime()
    {
        //UI组件通过ilr转接过去的时候需要这个adaptor
        appdomain.RegisterCrossBindingAdaptor(new MonoBehaviourAdapter());

        //重定向 需要放在最前面
        SetupCLRRedirectionAdd();
        SetupCLRRedirectionGet();

        InitDelegate();

        ILRuntime.Runtime.Generated.CLRBindings.Initialize(appdomain);
    }

    /// <summary>
    /// A script lambda reaches host code as an Action or Func, so RegisterMethodDelegate (Action)
    /// and RegisterFunctionDelegate (Func) declare the shapes scripts may pass. A host parameter of
    /// another delegate type, such as UnityAction, Predicate&lt;T&gt; or Comparison&lt;T&gt;, also
    /// needs a convertor. The convertor casts the incoming delegate to its Action or Func and wraps
    /// it, so each Predicate and Comparison convertor follows a registration of its matching Func.
    /// Example: a lambda given to List&lt;ApartmentData&gt;.Find arrives as Func&lt;ApartmentData,
    /// bool&gt; and is wrapped as Predicate&lt;ApartmentData&gt;.
    /// </summary>
    void InitDelegate()
    {
        //UnityAction
        appdomain.DelegateManager.RegisterDelegateConvertor<UnityAction>(act =>
        {
            // Adapts only the parameterless UnityAction; a UnityAction with parameters would need
            // its own convertor.
            return new UnityAction(() =>
            {
                ((Action)act)();
            });
        });

        //UnityEvent<GameObject, PointerEventData>
        appdomain.DelegateManager.RegisterMethodDelegate<GameObject, PointerEventData>();

        //PointerDelegate
        appdomain.DelegateManager.RegisterDelegateConvertor<EventTriggerListenerPlus.PointerDelegate>(act =>
        {
            return new EventTriggerListenerPlus.PointerDelegate((go, eventData) =>
            {
                ((Action<GameObject, PointerEventData>)act)(go, eventData);
            });
        });

        //UnityEvent<int>
        appdomain.DelegateManager.RegisterMethodDelegate<Int32>();

        //UnityEvent<int, int>
        appdomain.DelegateManager.RegisterMethodDelegate<int, int>();

        //UnityEvent<int, int, float>
        appdomain.DelegateManager.RegisterMethodDelegate<int, int, float>();

        //UnityEvent<int, int, int, int>
        appdomain.DelegateManager.RegisterMethodDelegate<int, int, int, int>();

        //UnityAction<float>
        appdomain.DelegateManager.RegisterMethodDelegate<System.Single>();

        //UnityEvent<int, int, List<ServiceData>>
        appdomain.DelegateManager.RegisterMethodDelegate<int, int, List<ServiceData>>();

        //UnityEvent<ServiceData,bool>
        appdomain.DelegateManager.RegisterMethodDelegate<ServiceData, Boolean>();

        //UnityEvent<ByteBuf>
        appdomain.DelegateManager.RegisterMethodDelegate<cocosocket4unity.ByteBuf>();
        // These signatures have no convertor, so scripts can use them only where host code takes
        // an Action or Func of exactly these parameter types.
        appdomain.DelegateManager.RegisterMethodDelegate<System.String>();
        appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Action, System.Action>();
        appdomain.DelegateManager.RegisterMethodDelegate<Transform>();
        appdomain.DelegateManager.RegisterFunctionDelegate<ProtoVO.BusinessBuildingData, System.Boolean>();

        // Predicate<T> is a distinct delegate type from Func<T, bool>, so each Predicate gets its
        // own convertor. The wrapper forwards the item and returns the script's bool unchanged.
        appdomain.DelegateManager.RegisterDelegateConvertor<Predicate<BusinessBuildingData>>((act) =>
        {
            return new Predicate<BusinessBuildingData>((obj) =>
            {
                return ((Func<BusinessBuildingData, bool>)act)(obj);
            });
        });
        appdomain.DelegateManager.RegisterFunctionDelegate<Tiny.Config.RentRequireConfig, System.Boolean>();

        appdomain.DelegateManager.RegisterDelegateConvertor<Predicate<RentRequireConfig>>((act) =>
        {
            return new Predicate<RentRequireConfig>((obj) =>
            {
                return ((Func<RentRequireConfig, bool>)act)(obj);
            });
        });
        appdomain.DelegateManager.RegisterFunctionDelegate<ProtoVO.ApartmentData, System.Boolean>();

        appdomain.DelegateManager.RegisterDelegateConvertor<Predicate<ApartmentData>>((act) =>
        {
            return new Predicate<ApartmentData>((obj) =>
            {
                return ((Func<ApartmentData, bool>)act)(obj);
            });
        });
        appdomain.DelegateManager.RegisterFunctionDelegate<ILRuntime.Runtime.Intepreter.ILTypeInstance, System.Boolean>();

        // ILTypeInstance is how ILRuntime represents objects of script-defined types, so this pair
        // lets script predicates filter lists of script objects.
        appdomain.DelegateManager.RegisterDelegateConvertor<Predicate<ILTypeInstance>>((act) =>
        {
            return new Predicate<ILTypeInstance>((obj) =>
            {
                return ((Func<ILTypeInstance, bool>)act)(obj);
            });
        });
        appdomain.DelegateManager.RegisterFunctionDelegate<Furniture, Boolean>();

        appdomain.DelegateManager.RegisterDelegateConvertor<Predicate<Furniture>>((act) =>
        {
            return new Predicate<Furniture>((obj) =>
            {
                return ((Func<Furniture, bool>)act)(obj);
            });
        });
        appdomain.DelegateManager.RegisterFunctionDelegate<Int32, Boolean>();
        appdomain.DelegateManager.RegisterDelegateConvertor<Predicate<int>>((act) =>
        {
            return new Predicate<int>((obj) =>
            {
                return ((Func<int, bool>)act)(obj);
            });
        });
        appdomain.DelegateManager.RegisterFunctionDelegate<ProtoVO.ActivityInfo, System.Boolean>();
        appdomain.DelegateManager.RegisterDelegateConvertor<Predicate<ActivityInfo>>((act) =>
        {
            return new Predicate<ActivityInfo>((obj) =>
            {
                return ((Func<ActivityInfo, bool>)act)(obj);
            });
        });
        appdomain.DelegateManager.RegisterFunctionDelegate<Tiny.Gamelogic.TenantActivityTip, System.Boolean>();
        appdomain.DelegateManager.RegisterDelegateConvertor<Predicate<TenantActivityTip>>((act) =>
        {
            return new Predicate<TenantActivityTip>((obj) =>
            {
                return ((Func<TenantActivityTip, bool>)act)(obj);
            });
        });
        appdomain.DelegateManager.RegisterFunctionDelegate<ProtoVO.ApartmentData, ProtoVO.ApartmentData, System.Int32>();

        // Lets scripts pass a sort order to List.Sort. The returned int keeps its meaning:
        // negative places x before y, zero means equal, positive places x after y.
        appdomain.DelegateManager.RegisterDelegateConvertor<System.Comparison<ApartmentData>>((act) =>
        {
            return new System.Comparison<ApartmentData>((x, y) =>
            {
                return ((Func<ApartmentData, ApartmentData, int>)act)(x, y);
            });
        });
        appdomain.DelegateManager.RegisterFunctionDelegate<ProtoVO.BusinessBuildingData, ProtoVO.BusinessBuildingData, System.Int32>();
        appdomain.DelegateManager.RegisterDelegateConvertor<System.Comparison<BusinessBuildingData>>((act) =>
        {
            return new System.Comparison<BusinessBuildingData>((x, y) =>
            {
                return ((Func<BusinessBuildingData, BusinessBuildingData, int>)act)(x, y);
            });
        });
        appdomain.DelegateManager.RegisterFunctionDelegate<Tiny.Gamelogic.Effect_ExpendMaterial, System.Boolean>();

        appdomain.DelegateManager.RegisterDelegateConvertor<Predicate<Effect_ExpendMaterial>>((act) =>
        {
            return new Predicate<Effect_ExpendMaterial>((obj) =>
            {
                return ((Func<Effect_ExpendMaterial, bool>)act)(obj);
            });
        });
    }

    /// <summary>
    /// Only asks the script to clean up; the domain and the two streams are left as they are.
    /// </summary>
    public void Dispose()
    {
        appdomain.Invoke("HotFix_Project.MainEntrance", "OnDispose", null);
    }

    /// <summary>
    /// Routes every interpreted call to the generic GameObject.AddComponent&lt;T&gt; to the
    /// AddComponent handler below. Methods are matched by name and one generic argument, so the
    /// non-generic AddComponent(Type) is not redirected.
    /// </summary>
    unsafe void SetupCLRRedirectionAdd()
    {
        //add component
        foreach (var m in typeof(GameObject).GetMethods())
        {
            if (m.Name == "AddComponent" && m.GetGenericArguments().Length == 1)
            {
                appdomain.RegisterCLRMethodRedirection(m, AddComponent);
            }
        }
    }
    /// <summary>
    /// Same matching for GetComponent&lt;T&gt;. Only GameObject's methods are scanned, so
    /// Component.GetComponent&lt;T&gt; is not redirected.
    /// </summary>
    unsafe void SetupCLRRedirectionGet()
    {

        //get component
        foreach (var m in typeof(GameObject).GetMethods())
        {
            if (m.Name == "GetComponent" && m.GetGenericArguments().Length == 1)
            {
                appdomain.RegisterCLRMethodRedirection(m, GetComponent);
            }
        }
    }

    /// <summary>
    /// __esp points one past the arguments, so __esp - 1 holds the GameObject the call was made on.
    /// That slot is freed and the result is pushed into it, so the call yields one value in place
    /// of its receiver. Host types go straight to Unity. Script types get an ILTypeInstance plus a
    /// MonoBehaviourAdapter.Adaptor component, linked both ways, and the script receives the
    /// ILTypeInstance.
    /// </summary>
    static unsafe StackObject* AddComponent(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
    {
        var ___domain = __intp.AppDomain;

        var ptr = __esp - 1;
        GameObject instance = StackObject.ToObject(ptr, ___domain, __mStack) as GameObject;
        // The as-cast combined with Unity's == means a destroyed GameObject also takes this throw,
        // not only a missing one.
        if (instance == null)
            throw new System.NullReferenceException();
        __intp.Free(ptr);

        var genericArgument = __method.GenericArguments;
        //AddComponent一定是只有一个泛型参数
        if (genericArgument != null && genericArgument.Length == 1)
        {
            var type = genericArgument[0];
            object res;
            if (type is CLRType)
            {
                //Unity主工程的类不需要任何特殊处理，直接调用Unity接口
                res = instance.AddComponent(type.TypeForCLR);
            }
            else
            {
                //热更DLL内的类型比较麻烦。首先我们得自己手动创建实例
                var ilInstance = new ILTypeInstance(type as ILType, false);//手动创建实例是因为默认方式会new MonoBehaviour，这在Unity里不允许
                                                                           //接下来创建Adapter实例
                var clrInstance = instance.AddComponent<MonoBehaviourAdapter.Adaptor>();
                //unity创建的实例并没有热更DLL里面的实例，所以需要手动赋值
                clrInstance.ILInstance = ilInstance;
                clrInstance.AppDomain = ___domain;

                //这个实例默认创建的CLRInstance不是通过AddComponent出来的有效实例，所以得手动替换
                ilInstance.CLRInstance = clrInstance;

                res = clrInstance.ILInstance;//交给ILRuntime的实例应该为ILInstance

                clrInstance.Awake();//因为Unity调用这个方法时还没准备好所以这里补调一次
            }

            // PushObject stores res in the freed receiver slot and returns the new stack top.
            return ILIntepreter.PushObject(ptr, __mStack, res);
        }

        return __esp;
    }

    /// <summary>
    /// Uses the same stack layout as AddComponent. For a script type it scans every Adaptor on the
    /// object and returns the first whose ILInstance type equals the requested one exactly, so a
    /// derived script component does not match GetComponent&lt;Base&gt;. With no match res stays
    /// null and null is pushed. Example: with adaptors for script types A and B,
    /// GetComponent&lt;B&gt; skips A's and returns B's ILInstance.
    /// </summary>
    static unsafe StackObject* GetComponent(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
    {
        var ___domain = __intp.AppDomain;

        var ptr = __esp - 1;
        GameObject instance = StackObject.ToObject(ptr, ___domain, __mStack) as GameObject;
        if (instance == null)
            throw new System.NullReferenceException();
        __intp.Free(ptr);

        var genericArgument = __method.GenericArguments;
        //GetComponent一定是只有一个泛型参数
        if (genericArgument != null && genericArgument.Length == 1)
        {
            var type = genericArgument[0];
            object res = null;
            if (type is CLRType)
            {
                //Unity主工程的类不需要任何特殊处理，直接调用Unity接口
                res = instance.GetComponent(type.TypeForCLR);
            }
            else
            {
                //因为所有DLL里面的MonoBehaviour实际都是这个Component，所以我们只能全取出来做匹配
                var clrInstances = instance.GetComponents<MonoBehaviourAdapter.Adaptor>();
                for (int i = 0; i < clrInstances.Length; i++)
                {
                    var clrInstance = clrInstances[i];
                    if (clrInstance.ILInstance != null)//ILInstance为null, 表示是无效的MonoBehaviour，要略过
                    {
                        if (clrInstance.ILInstance.Type == type)
                        {
                            res = clrInstance.ILInstance;//交给ILRuntime的实例应该为ILInstance
                            break;
                        }
                    }
                }
            }

            return ILIntepreter.PushObject(ptr, __mStack, res);
        }

        return __esp;
    }
}
