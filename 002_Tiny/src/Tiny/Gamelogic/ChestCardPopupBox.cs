/*
 * Shows a popup of card rewards. Show activates the box, rebuilds one card per reward item from a
 * hidden template and plays a rainbow particle effect on the popup canvas. Awake has to run before
 * any card is built, because it caches the child objects and copies the template's three type
 * sprites into lookup tables keyed 1 to 3. UpdateCard uses those tables to skin each card by its
 * config Type. Each card's help button flips that card between its front face and its back-info
 * face. Clicking the background or the confirm button hides the popup, and confirm also dispatches
 * a card-button signal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
public class ChestCardPopupBox : MonoBehaviour
{   
    private GameObject _bg;
    public GameObject confirmBtn;
    private GameObject cardTemplate;
    private GameObject fiveLayout;
    private GameObject cardGrid;
    /// <summary>
    /// Cards currently on screen. UpdateSelf destroys and clears them before it builds the next
    /// set, so repeated calls replace the cards instead of stacking them.
    /// </summary>
    private List<GameObject> cardObjList = new List<GameObject>();
    private Image cardType1;
    private Image cardType2;
    private Image cardType3;
    /// <summary>
    /// Filled in Awake from the template's Type1 to Type3 images. When a card's Type has no entry,
    /// the clone keeps whatever sprite it copied from the template.
    /// </summary>
    private Dictionary<int, Sprite> cardTypeSpriteDic = new Dictionary<int, Sprite>();
    private Image cardHelpType1;
    private Image cardHelpType2;
    private Image cardHelpType3;
    private Dictionary<int, Sprite> cardHelpTypeSpriteDic = new Dictionary<int, Sprite>();

    private void Awake()
    {
        _bg = transform.Find("Bg").gameObject;
        confirmBtn = transform.Find("ConfirmBtn").gameObject;
        cardTemplate = transform.Find("CardTemplate").gameObject;
        fiveLayout = transform.Find("FiveLayout").gameObject;
        cardGrid = transform.Find("CardGrid").gameObject;
        cardType1 = cardTemplate.transform.Find("Type1").GetComponent<Image>();
        cardType2 = cardTemplate.transform.Find("Type2").GetComponent<Image>();
        cardType3 = cardTemplate.transform.Find("Type3").GetComponent<Image>();
        cardHelpType1 = cardTemplate.transform.Find("HelpBtn/Type1").GetComponent<Image>();
        cardHelpType2 = cardTemplate.transform.Find("HelpBtn/Type2").GetComponent<Image>();
        cardHelpType3 = cardTemplate.transform.Find("HelpBtn/Type3").GetComponent<Image>();
        cardTypeSpriteDic[1] = cardType1.sprite;
        cardTypeSpriteDic[2] = cardType2.sprite;
        cardTypeSpriteDic[3] = cardType3.sprite;
        cardHelpTypeSpriteDic[1] = cardHelpType1.sprite;
        cardHelpTypeSpriteDic[2] = cardHelpType2.sprite;
        cardHelpTypeSpriteDic[3] = cardHelpType3.sprite;
        
        PointerClickListener.Get(_bg).onClick = OnClickBg;
        PointerClickListener.Get(confirmBtn).onClick = OnClickConfirmBtn;
    }
    private void OnDisable()
    {
        AudioManager.Instance.PlayEffect("ui_interfaceclose");
        // Turns background clicks back on whenever the popup hides, so a DisableClick(true) made
        // while it was open does not carry over to the next time it is shown.
        DisableClick(false);
    }
    void Update()
    {
    }
    void OnDestroy()
    {
    }

    public void Show(List<ProtoVO.ShowItemInfo> itemInfoList)
    {
        gameObject.SetActive(true);
        UpdateSelf(itemInfoList);
        Singleton<ParticleManager>.Instance.ShowParticleUI("FX_Rainbow", Tiny.Utility.MonoSingleton<Tiny.UIFrame.UIManager>.Instance.uiCanvasPopupBox, Vector3.zero, 3f);
    }
    
    public void UpdateSelf(List<ProtoVO.ShowItemInfo> itemInfoList)
    {
        for (int i = 0; i < cardObjList.Count; i++)
        {
            Destroy(cardObjList[i]);
        }
        cardObjList.Clear();
        for (int i = 0; i < itemInfoList.Count; i++)
        {
            GameObject _item = Tools.AddChild(cardGrid, cardTemplate);
            _item.SetActive(true);
            _item.transform.localScale = cardTemplate.transform.localScale;
            cardObjList.Add(_item);
            UpdateCard(_item, itemInfoList[i]);
        }
        var gridLayoutGroup = cardGrid.GetComponent<GridLayoutGroup>();
        // Layout choice. Exactly 5 cards turn the grid off and use hand-placed positions. Any
        // other count keeps the grid on. For example, 4 cards give a constraint count of 2, while
        // 1, 3 or 6 cards give 3.
        if (cardObjList.Count != 5)
        {
            gridLayoutGroup.enabled = true;
            if (cardObjList.Count == 4)
            {
                gridLayoutGroup.constraintCount = 2;
            }
            else
            {
                gridLayoutGroup.constraintCount = 3;
            }
        }
        else
        {
            // The grid is disabled so it does not override the positions set below. FiveLayout
            // must have children named "0" through "4", one for each card index.
            gridLayoutGroup.enabled = false;
            for (int i = 0; i < cardObjList.Count; i++)
            {
                cardObjList[i].transform.localPosition = fiveLayout.transform.Find(i.ToString()).localPosition;
            }
        }
    }

    /// <summary>
    /// Fills one card from its reward item. It first gets the card's net info by objId, then finds
    /// the upgrade row for that card id and level, whose BuffId gives the buff value text. The
    /// front shows the icon, the optional mini icon, and the type text plus the buff value. The
    /// back shows the item name, the description and the next-level gain. It then sets the help
    /// button, the red dot, the count and the returned-coins panel.
    /// </summary>
    void UpdateCard(GameObject card, ProtoVO.ShowItemInfo itemInfo)
    {
        var cardInfo = TechnologyContext.Instance.GetNetCardInfo(itemInfo.objId);
        var cardUpgradeConfig = Singleton<Tiny.Config.ConfigManager>.Instance.GetDataList<Tiny.Config.CardUpgradeConfig>().Find(x => x.CardId == cardInfo.cardId && x.Level.Equals(cardInfo.level));
        var buffConfig = Singleton<Tiny.Config.ConfigManager>.Instance.Get<Tiny.Config.BUFFConfig>(cardUpgradeConfig.BuffId);
        var cardConfig = Singleton<Tiny.Config.ConfigManager>.Instance.Get<Tiny.Config.CardConfig>(cardInfo.cardId);
        var buffValueTex = TechnologyContext.Instance.GetBuffValueTex(buffConfig);
        card.name = cardInfo.cardId.ToString();
        var itemConfig = Singleton<Tiny.Config.ConfigManager>.Instance.Get<Tiny.Config.ItemConfig>(cardConfig.ItemId);
        if (cardTypeSpriteDic.ContainsKey(cardConfig.Type))
        {
            card.GetComponent<Image>().sprite = cardTypeSpriteDic[cardConfig.Type];
        }
        var myIcon = card.transform.Find("Front/Icon").GetComponent<Image>();
        myIcon.sprite = ChestContext.Instance.resourceLoader.LoadSprite(cardConfig.Icon);
        var iconMini = card.transform.Find("Front/EffectIcon").GetComponent<Image>();
        // An empty IconMini hides the effect icon instead of loading a sprite.
        if (cardConfig.IconMini != "")
        {
            iconMini.gameObject.SetActive(true);
            iconMini.sprite = ChestContext.Instance.resourceLoader.LoadSprite(cardConfig.IconMini);
        }
        else
        {
            iconMini.gameObject.SetActive(false);
        }
        var infoStr = card.transform.Find("Front/Info").GetComponent<Text>();
        infoStr.text = cardConfig.TypeDec + buffValueTex;
        var infoBg = card.transform.Find("BackInfo/InfoBg").GetComponent<Image>();
        if (cardTypeSpriteDic.ContainsKey(cardConfig.Type))
        {
            infoBg.sprite = cardTypeSpriteDic[cardConfig.Type];
        }
        var infoTitle = card.transform.Find("BackInfo/InfoTitle").GetComponent<Text>();
        infoTitle.text = itemConfig.Name;
        var infoText = card.transform.Find("BackInfo/InfoText").GetComponent<Text>();
        // The description's "#1#" placeholder is replaced by the same buff value text shown on the
        // front.
        infoText.text = cardConfig.Object.Replace("#1#", buffValueTex);
        var infoNext = card.transform.Find("BackInfo/InfoNext").GetComponent<Text>();
        // Passes level + 1 so the back face previews what the next upgrade adds.
        infoNext.text = TechnologyContext.Instance.GetLevelAddInfo(cardInfo.cardId, cardInfo.level + 1);
        var helpBtn = card.transform.Find("HelpBtn").gameObject;
        // Every card's help button shares OnClickHelpBtn, which finds its own card through the
        // button's parent.
        PointerClickListener.Get(helpBtn).onClick = OnClickHelpBtn;
        if (cardHelpTypeSpriteDic.ContainsKey(cardConfig.Type))
        {
            helpBtn.GetComponent<Image>().sprite = cardHelpTypeSpriteDic[cardConfig.Type];
        }
        var helpRedBtn = card.transform.Find("HelpRedBtn").gameObject;
        helpRedBtn.SetActive(TechnologyContext.Instance.GetCardInfoRecord(cardInfo.cardId));
        var countText = card.transform.Find("Count").GetComponent<Text>();
        // The count text is always written but only shown above 1. A count of 3 shows "X3", while
        // a count of 1 hides it.
        countText.text = "X" + itemInfo.count.ToString();
        if (itemInfo.count > 1)
        {
            countText.gameObject.SetActive(true);
        }
        else
        {
            countText.gameObject.SetActive(false);
        }
        var maxLevel = card.transform.Find("MaxLevel").gameObject;
        // The MaxLevel panel appears only when coins are returned. For example, returnCoins 50
        // shows "X50", and 0 hides the panel.
        if (itemInfo.returnCoins > 0)
        {
            maxLevel.SetActive(true);
            var moneyText = maxLevel.transform.Find("MoneyText").GetComponent<Text>();
            moneyText.text = "X" + itemInfo.returnCoins.ToString();
        }
        else
        {
            maxLevel.SetActive(false);
        }
        
    }

    public void DisableClick(bool isDisable)
    {
        // Only the background's listener is toggled, so the confirm button keeps working while
        // background clicks are disabled.
        _bg.GetComponent<PointerClickListener>().enabled = !isDisable;
    }

    void OnClickBg(GameObject go)
    {
        gameObject.SetActive(false);
    }

    void OnClickConfirmBtn(GameObject go)
    {
        gameObject.SetActive(false);
        Singleton<SignalManager>.Instance.GetCardBtnClick.Dispatch();
    }

    void OnClickHelpBtn(GameObject go)
    {
        // The help button must be a direct child of the card root, so that its parent holds both
        // Front and BackInfo.
        var _parent = go.transform.parent;
        var _front = _parent.Find("Front").gameObject;
        var _back = _parent.Find("BackInfo").gameObject;
        // Decides by Front's own active flag and swaps both faces, so exactly one face is active
        // after each click.
        if (_front.activeSelf)
        {
            _front.SetActive(false);
            _back.SetActive(true);
        }
        else
        {
            _front.SetActive(true);
            _back.SetActive(false);
        }
    }
}
}
