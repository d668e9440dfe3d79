/*
 * Shows a Unity panel of trade-personnel cards and lets the player hire or upgrade personnel.
 * Start sorts the personnel configs by unlock order and builds one card per hired person, plus an
 * "add" card for the next config while any remain unhired. Clicks send
 * BusinessManager.Req_C2SConvenePersonnel with 0 for a hire or 1 for an upgrade. Each click first
 * records what it changed, either a snapshot of the hired dictionary or the upgraded type id. When
 * the UpdateTradePerson signal fires, the cards are rebuilt and that record decides which effect
 * to play, with sound, before the record is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Tiny.Config;
using Tiny.Timers;
using ProtoVO;
using Tiny.UIFrame;
using DG.Tweening;

namespace Tiny.Gamelogic
{
	public class PersonView : MonoBehaviour
	{
		public GameObject bg;
		public GameObject closeBtn;
		public GameObject personTemplate;
		public GameObject content;

		public List<TradingPersonnelConfig> personConfigList;

		/// <summary>
		/// 招募之前的商人
		/// </summary>
		public Dictionary<int, TradePersonnel> oldTradePersonDic;

		/// <summary>
		/// 添加商人特效序列
		/// </summary>
		private Sequence addPersonFxSequence;

		/// <summary>
		/// 商人升级特效序列
		/// </summary>
		private Sequence personLevelUpFxSequence;

		/// <summary>
		/// 商人升级的商人类型id
		/// </summary>
		public int levelUpPersonTypeId = -1;

		private void Awake()
		{
			// These lookups overwrite anything assigned in the inspector, so the child paths must
			// exist in the prefab or Find returns null and .gameObject throws.
			bg = transform.Find("Bg").gameObject;
			closeBtn = transform.Find("AnchorBottom/CloseBtn").gameObject;
			personTemplate = transform.Find("AnchorBottom/PersonTemplate").gameObject;
			content = transform.Find("AnchorBottom/ScrollView/Viewport/Content").gameObject;

			// Clicking the background and clicking the close button both just deactivate the
			// panel.
			PointerClickListener.Get(bg).onClick = OnClickCloseBtn;
			PointerClickListener.Get(closeBtn).onClick = OnClickCloseBtn;
			// Subscribed in Awake and removed in OnDestroy, so the handler stays registered while
			// the panel is hidden.
			SignalManager.Instance.UpdateTradePerson.AddListener(OnUpdateTradePerson);
		}

		private void Start()
		{
			personConfigList = ConfigManager.Instance.GetDataList<TradingPersonnelConfig>();
			// After sorting, list index i is treated as the i-th hired person, and index Count is
			// the next person to hire.
			personConfigList.Sort((TradingPersonnelConfig a, TradingPersonnelConfig b) =>
			{
				return a.UnlockSequence.CompareTo(b.UnlockSequence);
			});

			UpdatePersonList();
		}
		public void OnDestroy()
		{
			SignalManager.Instance.UpdateTradePerson.RemoveListener(OnUpdateTradePerson);
			// Killing the sequences stops their pending callbacks from running against effect
			// objects after the view is destroyed.
			if (addPersonFxSequence != null)
				addPersonFxSequence.Kill();
			if (personLevelUpFxSequence != null)
				personLevelUpFxSequence.Kill();
		}

		void Update()
		{

		}

		public void OnEnable()
		{
			// Moving to the last sibling draws the panel above the other UI under the same parent
			// each time it is shown.
			transform.SetAsLastSibling();
		}

		private void OnClickCloseBtn(GameObject go)
		{
			Debug.Log("点击关闭按钮");
			gameObject.SetActive(false);
		}

		private void OnClickOptionBtn(GameObject go)
		{
			Debug.Log("点击操作按钮 name = " + go.name);
			// The button sits at NormalCard/OptionBtn, so parent.parent is the card root, which
			// UpdatePersonList names after the type id; a card named "3" gives typeId 3.
			int typeId = int.Parse(go.transform.parent.parent.name);
			TradingPersonnelConfig tpConfig = ConfigManager.Instance.Get<TradingPersonnelConfig>(typeId);
			TradePersonnel tradePersonnel = BusinessManager.Instance.tradePersonDic[typeId];
			PersonnelLevelConfig personnelLevelConfig = BusinessManager.Instance.PersonLevelConfigDic[typeId][tradePersonnel.level];
			// A costGold of -1 in the current level's config marks the person as max level.
			if (personnelLevelConfig.costGold == -1)
			{
				PopupBoxManager.ShowFlutterPopupBox("已满级");
				return;
			}
			if (GameData.Instance.playerInfo.coin < personnelLevelConfig.costGold)
			{
				AdManager.Instance.ShowMoneyDeficitPopupBox();
				return;
			}
			// Remembered so the signal handler knows which card gets the upgrade effect.
			levelUpPersonTypeId = tpConfig.TypeId;
			BusinessManager.Instance.Req_C2SConvenePersonnel(tpConfig.TypeId, 1);

		}

		public void OnClickAddPersonBtn(GameObject go)
		{
			Debug.Log("点击招募按钮");
			// The hired count indexes the next config: with 2 people hired this is
			// personConfigList[2], the third by unlock order.
			TradingPersonnelConfig nextPersonConfig = personConfigList[BusinessManager.Instance.tradePersonDic.Count];
			var recourse = UIManager.Instance.Open<PopupBoxContext>().Show<RecruitConfirmPopupBoxView>();
			recourse.count.text = Tools.MoneyChange(nextPersonConfig.costGold);
			// Level and coin are checked only when the player confirms, not when the popup opens.
			recourse.confirmAction = () =>
			{
				Debug.Log("确认招募回调");
				if (GameData.Instance.playerInfo.level < nextPersonConfig.UnlockLevel)
				{
					PopupBoxManager.ShowFlutterPopupBox("等级不足");
					return;
				}
				if (GameData.Instance.playerInfo.coin < nextPersonConfig.costGold)
				{
					AdManager.Instance.ShowMoneyDeficitPopupBox();
					return;
				}

				// The snapshot copies the current keys so OnUpdateTradePerson can find the one key
				// that is new after the server replies.
				oldTradePersonDic = new Dictionary<int, TradePersonnel>();
				foreach (var item in BusinessManager.Instance.tradePersonDic)
				{
					oldTradePersonDic.Add(item.Key, item.Value);
				}
				BusinessManager.Instance.Req_C2SConvenePersonnel(nextPersonConfig.TypeId, 0);
			};
		}

		public void UpdatePersonList()
		{
			// Each card is found by its type-id name and reused, or cloned from the template. The
			// click listener is attached only on creation, so rebuilding does not bind it twice.
			for (int i = 0; i < BusinessManager.Instance.tradePersonDic.Count; i++)
			{

				//旧卡片则从content下查找对应下标的子物体。没有则添加
				Transform oldPerson = content.transform.Find(personConfigList[i].TypeId.ToString());
				GameObject person = null;
				if (oldPerson == null)
				{
					person = Tools.AddChild(content, personTemplate);
					PointerClickListener.Get(person.transform.Find("NormalCard/OptionBtn").gameObject).onClick = OnClickOptionBtn;
				}
				else
					person = oldPerson.gameObject;
				person.SetActive(true);
				person.name = personConfigList[i].TypeId.ToString();

				// The dictionary indexer throws if the i-th config by unlock order is not hired,
				// so hires must follow that order.
				TradePersonnel tradePersonnel = BusinessManager.Instance.tradePersonDic[personConfigList[i].TypeId];
				PersonnelLevelConfig personnelLevelConfig = BusinessManager.Instance.PersonLevelConfigDic[personConfigList[i].TypeId][tradePersonnel.level];
				person.transform.Find("NormalCard").gameObject.SetActive(true);
				person.transform.Find("AddCard").gameObject.SetActive(false);

				person.transform.Find("NormalCard").GetComponent<Image>().sprite = personConfigList[i].iconBigSprite;

				person.transform.Find("NormalCard/LevelBg/Level").GetComponent<Text>().text = "LV." + tradePersonnel.level;
				GameObject StateBg = person.transform.Find("NormalCard/StateBg").gameObject;
				GameObject StateText = person.transform.Find("NormalCard/StateText").gameObject;


				int tradePointId = BusinessManager.Instance.GetTradePointId(tradePersonnel.personnelId);
				//是否有对应的商点
				if (tradePointId > 0)
				{
					StateBg.SetActive(true);
					StateText.SetActive(false);
					person.transform.Find("NormalCard/StateBg/Icon").GetComponent<Image>().sprite = BusinessManager.Instance.GetTradePointSprite(tradePointId);
				}
				else
				{
					StateBg.SetActive(false);
					StateText.SetActive(true);
				}
				person.transform.Find("NormalCard/Efficiency").GetComponent<Text>().text = string.Format("效率+{0}%", personnelLevelConfig.Efficiency);
				person.transform.Find("NormalCard/OptionBtn/NotFullLevel/Count").GetComponent<Text>().text = Tools.MoneyChange(personnelLevelConfig.costGold);
				// NextLevel of -1 switches the button to its full-level look.
				if (personnelLevelConfig.NextLevel == -1)
				{
					person.transform.Find("NormalCard/OptionBtn/NotFullLevel").gameObject.SetActive(false);
					person.transform.Find("NormalCard/OptionBtn/FullLevel").gameObject.SetActive(true);
				}
				else
				{
					person.transform.Find("NormalCard/OptionBtn/NotFullLevel").gameObject.SetActive(true);
					person.transform.Find("NormalCard/OptionBtn/FullLevel").gameObject.SetActive(false);
				}
			}


			//新增添加商人对应下标的卡片，将content下对应findbyname的物体设置为最后一个即可。
			Transform add = content.transform.Find("-1");
			if (BusinessManager.Instance.tradePersonDic.Count < personConfigList.Count)
			{
				// A freshly created add card is appended after all person cards. An existing one
				// is moved last because newly cloned person cards would otherwise follow it.
				if (add == null)//没有对应卡片则创建并设置为最后一个物体
				{
					GameObject go = Tools.AddChild(content, personTemplate);
					go.SetActive(true);
					go.name = "-1";
					PointerClickListener.Get(go).onClick = OnClickAddPersonBtn;
					go.transform.Find("NormalCard").gameObject.SetActive(false);
					go.transform.Find("AddCard").gameObject.SetActive(true);
					add = go.transform;
				}
				else
				{
					add.SetAsLastSibling();
				}
				// The add card shows the cost of the same next config that OnClickAddPersonBtn
				// will hire.
				TradingPersonnelConfig nextPersonConfig = personConfigList[BusinessManager.Instance.tradePersonDic.Count];
				add.Find("AddCard/OptionBtn/Count").GetComponent<Text>().text = Tools.MoneyChange(nextPersonConfig.costGold);
			}
			else
			{
#pragma warning disable UNT0008 // Null propagation on Unity objects
				// Once every config is hired, the add card is removed.
				if (add != null)
					Destroy(add.gameObject);
#pragma warning restore UNT0008 // Null propagation on Unity objects
			}

		}

		/// <summary>
		/// 监听招募成功
		/// </summary>
		private void OnUpdateTradePerson()
		{
			// Rebuilding first ensures the new person's card exists before it is looked up for the
			// effect.
			UpdatePersonList();
			if (oldTradePersonDic != null)
			{
				//招募成功的人
				TradePersonnel addPerson = null;
				//查找哪一个是新招募的
				foreach (var item in BusinessManager.Instance.tradePersonDic)
				{
					//找到新的招募商人
					if (!oldTradePersonDic.ContainsKey(item.Key))
					{
						addPerson = item.Value;
						break;
					}
				}
				//播放特效
				Transform showAddPersonFx = addPerson != null ? content.transform.Find(addPerson.personnelId.ToString()) : null;
				if (showAddPersonFx != null)
				{
					AudioManager.Instance.PlayEffect($"cg_runerrands_unlock");
					GameObject fx = showAddPersonFx.Find("GlitterExplosionYellow_1").gameObject;
					fx.SetActive(true);

					//3秒后关闭特效
					addPersonFxSequence = DOTween.Sequence();
					addPersonFxSequence
						.AppendInterval(3)
						.AppendCallback(() => { fx.SetActive(false); });
				}
				// Clearing the snapshot keeps later signals, such as upgrade replies, from
				// replaying the hire effect.
				oldTradePersonDic = null;
			}
			if (levelUpPersonTypeId != -1)
			{
				//如果正在播放动画，则关闭之前的动画序列
				if (personLevelUpFxSequence != null)
					personLevelUpFxSequence.Kill();
				//做一个延时0.01的time，保证dotween先关掉之前的animation。再播放新动画。
				vp_Timer.In(0.01f, () =>
				{
					//升级成功播放升级特效
					Transform showPersonLevelUpFx = content.transform.Find(levelUpPersonTypeId.ToString());
					if (showPersonLevelUpFx != null)
					{
						AudioManager.Instance.PlayEffect($"cg_runerrands_upgrade");
						GameObject fx = showPersonLevelUpFx.Find("StunStarExplosion_1").gameObject;
						// Turning the effect off and on restarts it even if it is still visible
						// from an earlier upgrade.
						fx.SetActive(false);
						fx.SetActive(true);
						//3秒后关闭特效
						personLevelUpFxSequence = DOTween.Sequence();
						personLevelUpFxSequence
							.AppendInterval(3)
							.AppendCallback(() => { fx.SetActive(false); });
					}
					// Reset inside the delayed callback, so the type id stays set until the effect
					// has been started.
					levelUpPersonTypeId = -1;
				});
			}
		}

	}
}
