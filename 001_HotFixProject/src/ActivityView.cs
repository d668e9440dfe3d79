/*
 * Shows one activity's name, icon, description and remaining time, and wires its start, later and
 * exit buttons. Awake builds the model, finds child widgets by path and subscribes to close and
 * timer signals, then requests current times. InitView must follow to fill the content and set
 * actTypeId, which filters the timer updates.
 */
using Tiny;
using Tiny.Gamelogic;
using Tiny.Config;
using Tiny.Timers;
using UnityEngine;
using UnityEngine.UI;
namespace HotFix_Project
{
public class ActivityView : ViewBase
{
	int actTypeId = 0;
	ActivityModel model;
	Text title;
	Image icon;
	Text describe;
	Text remainTime;
	EventTriggerListenerPlus startBtn;
	EventTriggerListenerPlus laterBtn;
	EventTriggerListenerPlus exitBtn;
	string timeStr;

	void Awake()
	{
		tran = transform;
		context = MainEntrance.GetContext(GetType());
		loader = context.GetLoader();

		model = new ActivityModel(loader);
		title = tran.Find("Frame/Text").GetComponent<Text>();
		icon = tran.Find("Icon").GetComponent<Image>();
		describe = tran.Find("Info").GetComponent<Text>();
		remainTime = tran.Find("RemainTime").GetComponent<Text>();
		startBtn = EventTriggerListenerPlus.Get(tran.Find("StartBtn"));
		laterBtn = EventTriggerListenerPlus.Get(tran.Find("LaterBtn"));
		exitBtn = EventTriggerListenerPlus.Get(tran.Find("Exit"));

		ActivitySignal.CloseViewSignal.AddListener(ExitEvent);
		Tiny.Gamelogic.ActivitySignal.QuestActTimeSignal.AddListener(QuestActTimeEvent);
		Tiny.Gamelogic.ActivitySignal.ExpoActTimeSignal.AddListener(ExpotActTimeEvent);

		// Sent after the listeners are added so that any immediate reply reaches QuestActTimeEvent
		// or ExpotActTimeEvent.
		Tiny.Gamelogic.ActivitySignal.RequestActTimeSignal.Dispatch();
	}

	public override void OnDispose()
	{
		base.OnDispose();
		ActivitySignal.CloseViewSignal.RemoveListener(ExitEvent);
		Tiny.Gamelogic.ActivitySignal.QuestActTimeSignal.RemoveListener(QuestActTimeEvent);
		Tiny.Gamelogic.ActivitySignal.ExpoActTimeSignal.RemoveListener(ExpotActTimeEvent);
	}

	public void InitView(int id)
	{
		ActivityConfig config = Tiny.Singleton<ConfigManager>.Instance.Get<ActivityConfig>(id);
		title.text = config.Name;
		icon.sprite = loader.LoadSprite(config.Icon);
		describe.text = config.Dec;
		// Duration is multiplied by 60 before formatting, so 90 becomes 5400 seconds; zero or
		// negative skips formatting and shows 00:00:00.
		timeStr = config.Duration > 0 ? vp_TimeUtility.TimeToStringByHMS(config.Duration * 60, ':') : "00:00:00";
		remainTime.text = "活动剩余时间 <color=#36F51A>" + timeStr + "</color>";
		startBtn.onClick = (a, b) =>
		{
			Singleton<ActivityServer>.Instance.ApplyEnterActivity(id);
		};
		laterBtn.onClick = (a, b) =>
		{
			ExitEvent();
		};
		exitBtn.onClick = (a, b) =>
		{
			ExitEvent();
		};
		actTypeId = id;
	}

	/// <summary>
	/// Unsubscribes this view's signal handlers first, then asks MainEntrance to destroy the view
	/// by its type name.
	/// </summary>
	void ExitEvent()
	{
		OnDispose();
		MainEntrance.DesView(GetType().Name);
	}

	/// <summary>
	/// Timer updates arrive for both activity types; each handler ignores them unless this view was
	/// initialised with the matching id.
	/// </summary>
	void QuestActTimeEvent(string str)
	{
		if (actTypeId != 1001) return;
		remainTime.text = "活动剩余时间 <color=#36F51A>" + str + "</color>";
	}
	void ExpotActTimeEvent(string str)
	{
		if (actTypeId != 1002) return;
		remainTime.text = "活动剩余时间 <color=#36F51A>" + str + "</color>";
	}
}
}
