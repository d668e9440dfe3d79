/*
 * Draws the tutorial overlay's speaker portrait, speech frame and pointing finger, and runs the
 * opening text sequence that comes before the guided steps. Awake caches the child nodes and the
 * GuideConfig table. After that, ShowWithStep styles the portrait for a step id and SetFinger
 * places the finger. StarGame collects the Module 1 config rows and reveals their texts one at a
 * time on a timer. Its Back button either shows all remaining text at once or, once every text is
 * shown, dispatches step 20001 to begin the guided steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Tiny.UIFrame;
using Tiny.Utility;
using System.Collections.Generic;
using Tiny.Config;
using System.Collections;
using UnityEngine.EventSystems;

namespace Tiny.Gamelogic
{
    public class GuideView : UnityGuiView<GuideModel>
    {

        private Transform tran;

        //设置y轴高度 为了设置图片大小适应文字
        private RectTransform bustTranL;
        private RectTransform bustTranR;
        //立绘头像
        private Image bustImageL;
        private Image bustImageR;

        //圆形头像
        private RectTransform iconFrame;
        private Image icon;

        //对话框
        private RectTransform explainFrameL;
        private RectTransform explainFrameR;
        private Text explainTextL;
        private Text explainTextR;

        private RectTransform finger;


        /// <summary>
        /// Base heights captured in Awake. ShowWithStep varies only the widths and always reuses
        /// these heights.
        /// </summary>
        private float expHigh;//对话基础高度
        private float expTextHigh;//对话文本基础高度
        private Dictionary<int, GuideConfig> guideConfigDic;

        protected override void Awake()
        {
            base.Awake();
            tran = transform;
            bustTranL = tran.Find("BustL") as RectTransform;
            bustImageL = bustTranL.Find("Bust").GetComponent<Image>();
            explainFrameL = bustTranL.Find("ExplainFrame") as RectTransform;
            explainTextL = bustTranL.Find("ExplainFrame/Text").GetComponent<Text>();
            bustTranR = tran.Find("BustR") as RectTransform;
            bustImageR = bustTranR.Find("Bust").GetComponent<Image>();
            explainFrameR = bustTranR.Find("ExplainFrame") as RectTransform;
            explainTextR = bustTranR.Find("ExplainFrame/Text").GetComponent<Text>();
            iconFrame = bustTranL.Find("IconFrame") as RectTransform;
            icon = bustTranL.Find("IconFrame/Icon").GetComponent<Image>();
            finger = tran.Find("Finger") as RectTransform;

            expHigh = explainFrameL.sizeDelta.y;
            expTextHigh = explainTextL.rectTransform.sizeDelta.y;

            guideConfigDic = ConfigManager.Instance.GetDatas<GuideConfig>();

            // The portrait nodes are activated once and hidden by zero scale, so showing and
            // hiding them afterwards only changes localScale.
            bustTranL.gameObject.SetActive(true);
            bustTranR.gameObject.SetActive(true);
            iconFrame.gameObject.SetActive(true);

            bustTranL.localScale = Vector3.zero;
            bustTranR.localScale = Vector3.zero;
            iconFrame.localScale = Vector3.zero;
        }

        /// <summary>
        /// 根据引导ID显示
        /// </summary>
        /// <param name="stepId"></param>
        public void ShowWithStep(int stepId)
        {
            // stepId must be a key of the GuideConfig table, or the indexer throws.
            GuideConfig guide = guideConfigDic[stepId];
            // Everything is hidden first so that only the branch chosen by AvatarPos becomes
            // visible. BustPosType.none and unknown values leave all of it hidden.
            bustTranL.localScale = Vector3.zero;
            bustTranR.localScale = Vector3.zero;
            bustImageL.transform.localScale = Vector3.zero;
            iconFrame.localScale = Vector3.zero;
            switch ((BustPosType)guide.AvatarPos)
            {
                case BustPosType.left:
                    bustTranL.localScale = Vector3.one;
                    bustImageL.transform.localScale = Vector3.one;
                    bustImageL.sprite = GameManager.Instance.LoadSprite(guide.Avatar);
                    // Frame width comes from DecLength at the fixed base height, and the text box
                    // is 40 units narrower: DecLength 500 gives a 460-wide text box.
                    explainFrameL.sizeDelta = new Vector2(guide.DecLength, expHigh);
                    explainFrameL.anchoredPosition = new Vector2(184f, 51.7f);
                    explainTextL.rectTransform.sizeDelta = new Vector2(explainFrameL.sizeDelta.x - 40, expTextHigh);
                    explainTextL.text = guide.Dec;
                    break;
                // The right frame keeps its prefab position. Only the left frame is repositioned,
                // to different spots for the left and icon layouts.
                case BustPosType.right:
                    bustTranR.localScale = Vector3.one;
                    bustImageR.sprite = GameManager.Instance.LoadSprite(guide.Avatar);
                    explainFrameR.sizeDelta = new Vector2(guide.DecLength, expHigh);
                    explainTextR.rectTransform.sizeDelta = new Vector2(explainFrameR.sizeDelta.x - 40, expTextHigh);
                    explainTextR.text = guide.Dec;
                    break;
                case BustPosType.icon:
                    // The icon layout reuses the left bust node and its speech frame but keeps the
                    // bust image at zero scale. It shows the round icon frame instead and moves
                    // the speech frame up to y 164.
                    bustTranL.localScale = Vector3.one;
                    bustImageL.transform.localScale = Vector3.zero;
                    iconFrame.localScale = Vector3.one;
                    icon.sprite = GameManager.Instance.LoadSprite(guide.Avatar);
                    explainFrameL.sizeDelta = new Vector2(guide.DecLength, expHigh);
                    explainFrameL.anchoredPosition = new Vector2(179f, 164f);
                    explainTextL.rectTransform.sizeDelta = new Vector2(explainFrameL.sizeDelta.x - 40, expTextHigh);
                    explainTextL.text = guide.Dec;
                    break;
                case BustPosType.none:
                    break;
                default:
                    break;
            }
        }

        public void SetFinger(bool sw, Vector2 pos, FingerDir dir)
        {
            finger.gameObject.SetActive(sw);
            // Hiding leaves the finger's position and rotation as they were.
            if (!sw) return;
            finger.anchoredPosition = pos;
            // Only norLeft and down set a rotation (0 and 116 degrees about z). Any other
            // direction keeps the finger's current rotation.
            switch (dir)
            {
                case FingerDir.norLeft:
                    finger.localEulerAngles = Vector3.zero;
                    break;
                case FingerDir.down:
                    finger.localEulerAngles = new Vector3(0, 0, 116);
                    break;
                default:
                    break;
            }
        }

        public void SwitchFinger(bool sw)
        {
            finger.gameObject.SetActive(sw);
        }
        public void SetFingerPos(Vector2 pos)
        {
            finger.anchoredPosition = pos;
        }

        /// <summary>
        /// State for the opening text sequence set up by StarGame. curIndex is the index of the
        /// last text shown.
        /// </summary>
        private List<GuideConfig> guideList = new List<GuideConfig>();
        private RectTransform BackTran;
        private EventTriggerListenerPlus backBtn;
        private Text backText;
        private int curIndex;
        private UnityEngine.Coroutine StartEvent;
        public void StarGame()
        {
            // Rows are added in dictionary enumeration order, and the list is appended to without
            // being cleared first.
            foreach (var item in guideConfigDic.Values)
            {
                if (item.Module == 1)
                {
                    guideList.Add(item);
                }
            }
            BackTran = tran.Find("Back") as RectTransform;
            BackTran.gameObject.SetActive(true);
            backBtn = EventTriggerListenerPlus.Get(BackTran);
            backText = tran.Find("Back/Text").GetComponent<Text>();

            backBtn.onClick = (obj, ed)=> 
            {
                // Before the last text is shown, a click stops the timer and shows all remaining
                // texts. Once the last text is up, the next click starts the guide. With an empty
                // list, Count - 1 is -1, so the first click goes straight to ToNextGuide.
                if (curIndex < guideList.Count - 1)
                {
                    StopCoroutine(StartEvent);
                    BackView();
                }
                else
                {
                    ToNextGuide();
                }
            };

            StartEvent = StartCoroutine(BackViewWaitTime());
        }
        private IEnumerator BackViewWaitTime()
        {
            for (int i = 0; i < guideList.Count; i++)
            {
                curIndex = i;
                string per = guideList[i].Per;
                SetBackText(i);
                MonoSingleton<SDKManager>.Instance.GuideEvent(10001 + i, "");
                // Per holds the wait in whole seconds and must parse as an int. Text i is reported
                // to the SDK as event 10001 + i, so the third text gives 10003.
                yield return new WaitForSeconds(int.Parse(per));
            }
        }
        private void BackView()
        {   for (int i = 0; i < guideList.Count; i++)
            {
                // Only indexes after curIndex are added, so texts the timer already showed are not
                // duplicated. curIndex ends at the last index.
                if (i > curIndex)
                {
                    MonoSingleton<SDKManager>.Instance.GuideEvent(10001 + i, "");
                    curIndex = i;
                    SetBackText(i);
                }
            }
        }
        private void SetBackText(int index)
        {
            // Each text is a fresh copy of the Back/Text template, stacked 70 units apart starting
            // at y 200: index 0 sits at 200 and index 3 at -10.
            Text backTText = Object.Instantiate(backText, BackTran, false);
            backTText.gameObject.SetActive(true);
            backTText.text = guideList[index].Dec;
            backTText.rectTransform.anchoredPosition = new Vector2(130, 200 - index * 70);
        }

        private void ToNextGuide()
        {
            // Hides the whole Back panel, including its cloned texts, before the first guided
            // step.
            BackTran.gameObject.SetActive(false);
            GuideSignal.guideStepSignal.Dispatch(20001);
        }
    }
}
