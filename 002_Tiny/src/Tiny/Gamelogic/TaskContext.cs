/*
 * Types of the task screen. TaskContext loads TaskView from a bundle onto the bottom UI layer, and
 * TaskModel is its view model. The other classes hold the widgets of each task entry, task and
 * reward records, the shared frame sprites, paint data and the static signals that carry task
 * requests and their callbacks.
 */
using System;
using System.Collections.Generic;
using Tiny.Config;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// Quest界面的上下文
    /// </summary>
    public class TaskContext : ContextBase<TaskContext>, IContext
    {
        protected override string resourceskey { get { return "TaskView"; } }
        protected override bool loadFromBundle { get { return true; } }
        protected override Type viewType { get { return typeof(TaskView); } }
        protected override UILayer canvasLayer { get { return UILayer.UIBottom; } }
        /// <summary>
        /// Awake here and both TaskModel overrides only call their base versions.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
        }
    }

    /// <summary>
    /// Quest界面的视图模型
    /// </summary>
    public class TaskModel : ViewModelBase
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        public override void OnDestory()
        {
            base.OnDestory();
        }
    }

    /// <summary>
    /// Widgets and state of one task entry: the frame, stars, refresh button, requirement and
    /// reward rows, go and get buttons, and the task id with its TaskListConfig.
    /// </summary>
    public class TaskItemData
    {
        public RectTransform tran;
        public RectTransform frame;
        public Image frameImage;
        public PointerAndDragListener frameBtn;
        public Transform arrowTran;
        public Text titleText;

        public RectTransform starTran;
        public List<Transform> starList;

        public PointerAndDragListener refreshBtn;

        public Transform contentTran;
        public Text explain;

        public RectTransform requirementTran;
        /// <summary>
        /// Every entry gets its own empty requirement and reward lists.
        /// </summary>
        public List<TaskRequirementData> requirementList = new List<TaskRequirementData>();
        public RectTransform tasksTran;
        public RectTransform rewardTran;
        public RectTransform tipsTran;
        public RectTransform rewardsTran;
        public List<TaskRewardData> rewardList = new List<TaskRewardData>();
        public PointerAndDragListener gotoBtn;
        public PointerAndDragListener getBtn;

        public int id;
        public TaskListConfig config;

        public bool init;
        public int targetType;

        public bool swOpen;
        public float high;
    }

    /// <summary>
    /// One requirement line of a task entry: its transform and its text.
    /// </summary>
    public class TaskRequirementData
    {
        public RectTransform tran;
        public Text text;
    }

    /// <summary>
    /// One reward slot: its transform, icon and count text.
    /// </summary>
    public class TaskRewardData
    {
        public RectTransform tran;
        public Image image;
        public Text count;
    }

    /// <summary>
    /// Client record of a task: id, type, progress value, finished flag and time.
    /// </summary>
    public class TaskData
    {
        public int id;
        public int typeId;
        public int progressVal;
        /// <summary>
        /// progress turns progressVal into the bytes of its decimal text in the default encoding: 0
        /// gives an empty array and 25 gives the bytes of "25". Setting it parses the text back; an
        /// empty or unparsable array leaves progressVal at 0 because TryParse writes 0 on failure,
        /// and a null array throws.
        /// </summary>
        public byte[] progress { get { return progressVal == 0 ? new byte[0] : System.Text.Encoding.Default.GetBytes(progressVal.ToString()); } set { int.TryParse(System.Text.Encoding.Default.GetString(value), out progressVal); } }
        public bool over;
        public int time;
    }

    /// <summary>
    /// Reward of one item: the item id and an amount held as a long.
    /// </summary>
    public class RewardItemData
    {
        public int id;
        public long count;
    }

    public class RewardCacheData
    {
        public int id;
        public bool adv;
    }

    // 边框类型
    public class TaskUIFrameType
    {
        /// <summary>
        /// Frame sprites keyed 1 blue, 2 yellow and 3 purple, shared by all task entries.
        /// </summary>
        public static Dictionary<int, Sprite> frameTypeDic = new Dictionary<int, Sprite>();
        public static void InitSprite(Transform tran)
        {
            // The dictionary fills only once; later calls return at once, even with another
            // transform, so the first transform's sprites stay.
            if (frameTypeDic.Count > 0) return;

            // Each of Blue, Yellow and Purple must exist with an Image. Otherwise Find returns
            // null and GetComponent throws, and if that happens after an Add, later calls skip
            // filling and leave the dictionary partial.
            frameTypeDic.Add(1, tran.Find("Blue").GetComponent<Image>().sprite);
            frameTypeDic.Add(2, tran.Find("Yellow").GetComponent<Image>().sprite);
            frameTypeDic.Add(3, tran.Find("Purple").GetComponent<Image>().sprite);
        }
    }

    public class TaskPaintData
    {
        /// <summary>
        /// 事件ID
        /// </summary>
        public int eid;
        /// <summary>
        /// 任务类型
        /// </summary>
        public int typeId;
        /// <summary>
        /// 绘制区域
        /// </summary>
        public List<int> paintIds;
    }

    // 任务相关信号
    public class TaskSignal
    {
        // 应用任务
        public static strange.extensions.signal.impl.Signal ApplyTaskSignal = new strange.extensions.signal.impl.Signal();

        // 请求获取任务
        public static strange.extensions.signal.impl.Signal GetTaskSignal = new strange.extensions.signal.impl.Signal();

        // 获取任务回调
        public static strange.extensions.signal.impl.Signal<List<TaskData>> ReleaseTaskSignal = new strange.extensions.signal.impl.Signal<List<TaskData>>();

        // 更新任务进度
        public static strange.extensions.signal.impl.Signal<int, string> UpdateProgressSignal = new strange.extensions.signal.impl.Signal<int, string>();

        // 更新任务进度回调
        public static strange.extensions.signal.impl.Signal<TaskData> ProgressCallbackSignal = new strange.extensions.signal.impl.Signal<TaskData>();

        // 更新发展任务进度回调
        public static strange.extensions.signal.impl.Signal<TaskData> DevelopProgressCallbackSignal = new strange.extensions.signal.impl.Signal<TaskData>();

        // 请求领取任务奖励
        public static strange.extensions.signal.impl.Signal<int, int,bool> GetRewardSignal = new strange.extensions.signal.impl.Signal<int, int,bool>();

        // 领取任务奖励回调
        public static strange.extensions.signal.impl.Signal<int> GetRewardCallbackSignal = new strange.extensions.signal.impl.Signal<int>();

        // 任务完成
        public static strange.extensions.signal.impl.Signal<int> TaskOverSignal = new strange.extensions.signal.impl.Signal<int>();

        // 测试任务完成
        public static strange.extensions.signal.impl.Signal<bool> QuestTaskOverSignal = new strange.extensions.signal.impl.Signal<bool>();

        // 请求刷新任务
        public static strange.extensions.signal.impl.Signal<int> RefreshTaskSignal = new strange.extensions.signal.impl.Signal<int>();

        // 刷新任务回调
        public static strange.extensions.signal.impl.Signal<int, int> RefreshTaskCallbackSignal = new strange.extensions.signal.impl.Signal<int, int>();

        // 更新日常任务回调
        public static strange.extensions.signal.impl.Signal<DailyTaskType> UpdateDailyTaskSignal = new strange.extensions.signal.impl.Signal<DailyTaskType>();

        // 更新发展任务回调
        public static strange.extensions.signal.impl.Signal<DevelopTaskType, int> UpdateDevelopTaskSignal = new strange.extensions.signal.impl.Signal<DevelopTaskType, int>();

        // 发展任务做完之后给任务
        public static strange.extensions.signal.impl.Signal<int> GivenTaskSignal = new strange.extensions.signal.impl.Signal<int>();

        // 子任务红点提示回调
        public static strange.extensions.signal.impl.Signal<bool> TaskRedPointSignal = new strange.extensions.signal.impl.Signal<bool>();
    }
}
