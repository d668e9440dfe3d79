/*
 * The game's shared signals, one object (Singleton<SignalManager>). Each signal carries what its
 * senders pass and its listeners take.
 */
using System.Collections.Generic;
using ProtoVO;
using strange.extensions.signal.impl;
using Tiny.Gamelogic;
using UnityEngine;

namespace Tiny
{
    /// <summary>
    /// The signals are instance fields, so every listener lives on the Instance object; a
    /// SignalManager made with new would hold its own, unconnected signals.
    /// </summary>
    public class SignalManager : Singleton<SignalManager>
    {
        #region 登录

        /// <summary>
        /// Fields are public and not readonly: assigning a new Signal to one drops every listener
        /// already added to the old object.
        /// </summary>
        public Signal splashEnd = new Signal();
        /// <summary>当前进度, 总数</summary>
        public Signal<int, int> AssetLoading = new Signal<int, int>();
        /// <summary>
        /// One bool argument serves this signal, so a listener receives both true and false through
        /// the same handler.
        /// </summary>
        public Signal<bool> ShowHideIDFAGuide = new Signal<bool>();
        public Signal loginSDKSuccess = new Signal();
        public Signal loginServerEnd = new Signal();

        #endregion

        #region 玩家信息

        /// <summary>属性名</summary>
        public Signal<string> playerPropertyUpdate = new Signal<string>();
        public Signal<bool> lockUpdateGold = new Signal<bool>();
        public Signal<bool> lockUpdateExp = new Signal<bool>();
        public Signal VitalityUpdate = new Signal();
        public Signal<bool> ShowVitalityViewFinger = new Signal<bool>();
        public Signal<bool> ShowHideVitalityUI = new Signal<bool>();
        public Signal<PlayerInfoType> updatePlayerInfoType = new Signal<PlayerInfoType>();
        public Signal SetPlayerInfoTop = new Signal();
        public Signal<bool> SetPlayerInfoClick = new Signal<bool>();
        public Signal<bool> showMainCityPlayerInfo = new Signal<bool>();

        #endregion

        #region 主城

        /// <summary>当前租客数, 最大租客数</summary>
        public Signal<int, int> UpdateMainCityViewTenantCount = new Signal<int, int>();
        /// <summary>
        /// Takes a plain int, while selectMainCityBtn below carries MainCityBtnType; the two are
        /// distinct signals and a dispatch on one does not reach the other.
        /// </summary>
        public Signal<int> MainMenuBtnClick = new Signal<int>();
        public Signal<MainCityBtnType> selectMainCityBtn = new Signal<MainCityBtnType>();
        public Signal RestoreMainCityBtn = new Signal();
        public Signal clickTenantBtn = new Signal();
        public Signal clickHouseBtn = new Signal();
        public Signal houseListUpdate = new Signal();
        public Signal<int> ShowHouseMoney = new Signal<int>();
        public Signal<int> ShowDoubleRentMoney = new Signal<int>();
        public Signal<int> MyHouseCount = new Signal<int>();
        public Signal<int> MyTenantCount = new Signal<int>();
        public Signal RentUnitComplete = new Signal();

        #endregion

        #region 租客

        /// <summary>
        /// Add and delete use separate signals with the same TenantData argument, so a listener for
        /// both must be added to each.
        /// </summary>
        public Signal<TenantData> AddMyTenant = new Signal<TenantData>();
        public Signal<TenantData> DelMyTenant = new Signal<TenantData>();
        /// <summary>房间id, 看房租客数</summary>
        public Signal<int, int> LookHouseTenantCount = new Signal<int, int>();
        public Signal ReflashLookHouseTenantComplete = new Signal();
        public Signal<int> locationTenant = new Signal<int>();
        public Signal<int> locationHouse = new Signal<int>();
        /// <summary>
        /// Three arguments in fixed order, TenantData then two bools; the types alone do not tell
        /// the bools apart, so senders and listeners must agree on the order.
        /// </summary>
        public Signal<TenantData, bool, bool> LikeGoods = new Signal<TenantData, bool, bool>();
        public Signal<TenantData, int, bool> ShowMosaic = new Signal<TenantData, int, bool>();
        /// <summary>
        /// The widest signal here: four arguments, ending in a bool after the Vector3 and
        /// RoomGoodsData, and every listener must take all four.
        /// </summary>
        public Signal<TenantData, Vector3, RoomGoodsData, bool> TenantHeadGoodsUI = new Signal<TenantData, Vector3, RoomGoodsData, bool>();
        public Signal<TenantData> TenantHeadUIDelete = new Signal<TenantData>();

        #endregion

        #region 研发

        /// <summary>
        /// RespDevelopList and UpdateDevelopListUI are distinct parameterless signals; dispatching
        /// one does not fire the other.
        /// </summary>
        public Signal RespDevelopList = new Signal();
        public Signal UpdateDevelopListUI = new Signal();
        public Signal<bool> UpdateDevelopRedPoint = new Signal<bool>();
        public Signal<DevelopStage> DevelopLastActivedStage = new Signal<DevelopStage>();

        #endregion

        #region 宝箱

        public Signal ChestBtnClick = new Signal();
        public Signal ChestTabBtnClick = new Signal();
        public Signal GetCardBtnClick = new Signal();
        public Signal OpenChestBtnClick = new Signal();
        public Signal UnlockChestBtnClick = new Signal();
        public Signal OpenChestSuccess = new Signal();
        public Signal UnlockChestSuccess = new Signal();
        public Signal UpdateBagChestList = new Signal();
        public Signal UpdateUnlockChestList = new Signal();
        /// <summary>
        /// The List is passed by reference, so each listener sees the same list object the sender
        /// built, including any change an earlier listener makes to it.
        /// </summary>
        public Signal<List<ShowItemInfo>> ShowChestRewardItem = new Signal<List<ShowItemInfo>>();
        /// <summary>
        /// Carries a ChestTabType, unlike the parameterless ChestTabBtnClick above.
        /// </summary>
        public Signal<ChestTabType> selectChestTab = new Signal<ChestTabType>();
        public Signal<bool> updateChestTabRedTip = new Signal<bool>();

        #endregion

        #region 贸易

        public Signal TradeStageBtnClick = new Signal();
        public Signal TradeAddPersonClick = new Signal();
        public Signal TradeBigItemClick = new Signal();
        public Signal TradeGuide50005Click = new Signal();
        public Signal TradeGuide50006Click = new Signal();
        /// <summary>
        /// Parameterless, so listeners must fetch the current trade state themselves rather than
        /// receive it.
        /// </summary>
        public Signal UpdateTradePerson = new Signal();
        public Signal UpdateTradePointList = new Signal();
        public Signal<bool> updateTradeRedTip = new Signal<bool>();

        #endregion

        #region 家居展

        /// <summary>
        /// Like the other red-point and red-tip signals, it passes one bool to its listeners.
        /// </summary>
        public Signal<bool> ShowExpoRedPoint = new Signal<bool>();
        public Signal ReflashHomeExpoStalllist = new Signal();
        public Signal<bool> ShowExpoUnlockGoods = new Signal<bool>();

        #endregion
    }
}
