/*
 * Plain data holders for a building-service screen. Each class pairs the ids of a building,
 * service, tenant or furniture item with the UI widgets that show it: transforms, images, texts
 * and click listeners. Some also carry timers and flags for running effects. None of them has
 * behaviour, so every field keeps its default (0, false, null) until the code using the holder
 * sets it. ServicePrefabName gathers the asset names used to load prefabs, effects and frame
 * sprites, and DevelopTip holds two constant ids.
 */
using ProtoVO;
using System.Collections.Generic;
using Tiny;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static UnityEngine.UI.ScrollRect;

namespace HotFix_Project
{
    /// <summary>
    /// One house button: its root transform, click listener, the child transforms norTran and
    /// sltTran, an icon and a redPot marker, plus the flag slting kept with them.
    /// </summary>
    public class HouseBtnData
    {
        public Transform tran;
        public EventTriggerListenerPlus btn;
        public Transform norTran;
        public Transform sltTran;
        public Image icon;
        public Transform redPot;

        public bool slting;
    }

    /// <summary>
    /// Adds to the house button the id of the building it stands for and two more child transforms,
    /// contentTran and noneTran.
    /// </summary>
    public class BuildingBtnData : HouseBtnData
    {
        public int buildingId;

        public Transform contentTran;
        public Transform noneTran;
    }

    /// <summary>
    /// Ties two tenant ids to a building id and a DemandDetail. As a class it is shared by
    /// reference, so a change made through one holder shows in every list that holds the same
    /// instance.
    /// </summary>
    public class TenantServiceData
    {
        public int tenantId;
        public int tenantConfigId;

        public int buildingId;

        public DemandDetail serviceData;
    }

    /// <summary>
    /// One service entry of a building panel, with its widgets and its lock and material state.
    /// </summary>
    public class BuildingServiceData
    {
        //服务Id
        public int serviceId;

        //排队的租客
        public List<LineUpTenantData> themesList = new List<LineUpTenantData>();

        //组件
        public RectTransform tran;
        public Transform lockFrame;
        public EventTriggerListenerPlus btn;
        public Image icon;
        public Transform unlockTran;
        public Text title;
        public Text ProfitTran;
        public RectTransform glodIcon;
        public Text glodVal;
        public Text costTran;
        public Image costIcon;
        public Text costVal;
        public Text lvText;
        public Image expProgress;
        public Image expedImage;
        public Text expVal;
        public Transform themesTran;
        public Transform otherTran;
        public Text otherCount;
        public Transform lockTran;
        public Text lockText;
        public EventTriggerListenerPlus gotoTargetBtn;

        /// <summary>
        /// order and isLock are false until set.
        /// </summary>
        public bool order;
        public bool isLock;

        public int matId;
        public int matCount;
    }

    /// <summary>
    /// One queued tenant as shown in a service's queue: two ids plus the frame, icon and count text
    /// drawn for it.
    /// </summary>
    public class LineUpTenantData
    {
        //租客类型
        public int tenantId;
        public int configId;

        public RectTransform tran;
        public Image frame;
        public Image icon;
        public Text count;
    }

    /// <summary>
    /// One building's level-up panel: its name, level and icon widgets, the level-up button with
    /// its two child states, and the item and tip areas.
    /// </summary>
    public class LevelUpFrameData
    {
        //进货建筑Id
        public int buildingId;

        //组件
        public RectTransform tran;
        public RectTransform frame;
        public Image icon;
        public Text name;
        public RectTransform lvTran;
        public Text lv;
        public EventTriggerListenerPlus lvUpBtn;
        public Transform norBtnTran;
        public Transform sltBtnTran;
        public Text norLv;
        public Text sltCost;
        public RectTransform itemsTran;
        public RectTransform tipTran;
        public Text tipText;
    }

    /// <summary>
    /// One row inside a level-up panel: a service id with its icon, texts, the arrow and value
    /// shown for the raise, and the level it needs.
    /// </summary>
    public class LevelUpItemData
    {
        //服务Id
        public int id;

        public RectTransform tran;
        public Image icon;
        public Text title;
        public Text content;
        public RectTransform arrow;
        public RectTransform upValueTran;
        public Text upValue;
        public Transform needLvTran;
        public Text needLv;
    }

    /// <summary>
    /// One service slot: its tenant's frame and icon, a time text, effect objects with a material,
    /// and the timing fields totalTime, runTime and cacheTime. Both ids are 0 until assigned.
    /// </summary>
    public class SlotItemData
    {
        public int id;
        public int tenantId;

        public RectTransform tran;
        public Image icon;
        public Text time;
        public Transform tenantTran;
        public Image tenantFrame;
        public Image tenantIcon;
        public float totalTime;

        public int cacheTime;

        public Transform fxTran;
        public Material fxMat;
        public Transform fxBlast;

        public float runTime;
    }

    /// <summary>
    /// One fit-up entry tied to a tenant and a building, with its title, level, profit, two type
    /// icons, wait-time text and cacheTime.
    /// </summary>
    public class FitUpItemData
    {
        public int tenantId;
        public int buildingId;

        public RectTransform tran;
        public EventTriggerListenerPlus btn;
        public Image icon;
        public Text title;
        public RectTransform lvTran;
        public Text lv;
        public Text profit;
        public Transform glodTran;
        public Transform typeIconNew;
        public Transform typeIconChe;
        public Text content;
        public Text waitTime;
        public Transform clearTran;

        public int cacheTime;
    }

    /// <summary>
    /// Pairs a furniture type and a building with two furniture config ids, oId and nId.
    /// </summary>
    public class FitUpFurnData
    {
        public int typeId;
        public int buildingId;
        //老配置Id
        public int oId;
        //新配置Id
        public int nId;
    }

    /// <summary>
    /// A pending add-furniture effect: the tenant, the Furniture item it concerns and a time value.
    /// </summary>
    public class AddFurnFxData
    {
        public int tenantId;
        public Furniture item;
        public float time;
    }

    /// <summary>
    /// A fit-up finish effect for one tenant and building: the effect object, the fxing flag and a
    /// time value.
    /// </summary>
    public class FitUpOverData
    {
        public int tenantId;
        public int buildingId;
        public GameObject fx;
        public bool fxing;
        public float time;
    }

    /// <summary>
    /// A queued tenant's moving effect. It keeps the lineup entry and the service data it leads to,
    /// the effect objects, the positions oriVtr and slotVtr, the time and moveTime values and the
    /// over flag.
    /// </summary>
    public class LineUpFxData
    {
        public int tenantId;
        public LineUpTenantData lineUp;
        public TenantServiceData serviceData;
        public float moveTime;
        public GameObject fx;
        public RectTransform fxTran;
        public Transform fxIconTran;
        public Transform fxParTran;
        public float time;
        public Vector3 oriVtr;
        public Vector3 slotVtr;
        public bool over;
    }

    /// <summary>
    /// Widgets of a tenant's extra tip: its root, talk text, icon, click listener and red-dot
    /// effect.
    /// </summary>
    public class TenantExtraTip
    {
        public RectTransform unexpectedTran;
        public Text unexpTalk;
        public Image unexpIcon;
        public EventTriggerListenerPlus btn;
        public Transform redPotFx;
    }

    /// <summary>
    /// A generic effect object with the two timing values runTime and totalTime.
    /// </summary>
    public class NorFxData
    {
        public GameObject fx;
        public float runTime;
        public float totalTime;
    }

    /// <summary>
    /// 红点数据
    /// </summary>
    public class RedPotData
    {
        public int buildingId;
        public bool hasService;                                         //是否有服务
        public int seatCount;
        public bool redPot;
        public int serviceId;
        /// <summary>
        /// Created empty, so tenant ids can be added without a null check.
        /// </summary>
        public List<int> tenantList = new List<int>();
    }

    /// <summary>
    /// Four ints: a tenant id, a service index id and two service ids.
    /// </summary>
    public class ExtraData
    {
        public int tenantId;
        public int serviceIndexId;
        public int oldServiceId;
        public int extraServiceId;
    }

    /// <summary>
    /// These names are static fields, not constants, so any code can reassign them at run time, and
    /// every later read sees the new value.
    /// </summary>
    public class ServicePrefabName
    {
        //主题建筑
        public static string ThemeBuilding = "ThemeBuilding";

        //显示的角色
        public static string ThemePeople = "ThemePeople";

        //服务节点
        public static string ServiceLevel = "ServiceLevel";

        //组件条目
        public static string BuildingUpdateItem = "BuildingUpdateItem";

        //槽位
        public static string SlotItem = "SlotItem";

        //房屋按鈕
        public static string RoomTaskItem = "RoomTaskItem";

        //底部按钮
        public static string BotBtn = "BotBtn";

        //添加家具特效
        public static string ShowFurnFx = "Xiao_fx_7";

        //升级完成特效
        public static string FitUpOverFx = "Xiao_fx_8";

        //开始服务特效
        public static string ServiceStartFx = "Xiao_fx_10";

        //升级特效
        public static string LvUpFx = "Fx_S0010177";

        //解锁提示Fx
        public static string LockTipFx = "Xiao_fx_5";

        //文本飘字特效
        public static string CostFloatFx = "CostFloatFx";

        public static string NorIconFrame = "sz2_tysc_diban02";

        public static string SpeIconFrame = "sz2_tysc_diban03";

        //槽位SeriverId
        public static int slotId = 100001;
    }

    /// <summary>
    /// Declared const, so unlike ServicePrefabName's fields they cannot change and may be used as
    /// switch case labels.
    /// </summary>
    public class DevelopTip
    {
        public const int PointTip = 9900001;
        public const int StageTip = 9900002;
    }
}
