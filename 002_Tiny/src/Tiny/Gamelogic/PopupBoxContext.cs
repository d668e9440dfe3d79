/*
 * Context that hosts popup boxes on the UIPopupBox layer, loading the TimeLimitGiftPopupBox
 * resource with TimeLimitGiftPopupBoxView as its base view. Each popup type is kept as a
 * GameObject in viewDic, keyed by its Type. Show creates or re-reveals the popup, Hide keeps the
 * instance for later reuse, and Close destroys it so that the next Show builds a fresh one.
 */
using System;
using System.Collections.Generic;
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class PopupBoxContext : ContextBase<PopupBoxContext>, IContext
    {
        protected override string resourceskey
        {
            get { return "TimeLimitGiftPopupBox"; }
        }

        protected override Type viewType
        {
            get { return typeof(TimeLimitGiftPopupBoxView); }
        }

        protected override UILayer canvasLayer
        {
            get { return UILayer.UIPopupBox; }
        }

        protected override void Awake()
        {
            base.Awake();
        }

        public T Show<T>() where T : MonoBehaviour, IView
        {
            if (viewDic.ContainsKey(typeof(T)))
            {
                viewDic[typeof(T)].GetComponent<T>().Reveal();
            }
            else
            {
                // The resource name is the type name with every "View" removed; for example,
                // StopTalkPopupBoxView loads "StopTalkPopupBox". The lookup on return expects
                // AddView to have registered the new view under typeof(T).
                AddView<T>(typeof(T).Name.Replace("View", string.Empty)).Reveal();
            }

            return viewDic[typeof(T)].GetComponent<T>();
        }

        public void Hide<T>() where T : MonoBehaviour, IView
        {
            if (viewDic.ContainsKey(typeof(T)))
            {
                viewDic[typeof(T)].GetComponent<T>().Hide();
            }
        }

        /// <summary>
        /// True when any of the four listed popup types exists and its GameObject is active; other
        /// popup types are not counted.
        /// </summary>
        public bool HasPopupBoxReveal()
        {
            if (viewDic.ContainsKey(typeof(TimeLimitGiftPopupBoxView)) &&
                viewDic[typeof(TimeLimitGiftPopupBoxView)].activeSelf)
            {
                return true;
            }

            if (viewDic.ContainsKey(typeof(BuyHousePopupBoxView)) &&
                viewDic[typeof(BuyHousePopupBoxView)].activeSelf)
            {
                return true;
            }

            if (viewDic.ContainsKey(typeof(AddRentPopupBoxView)) && viewDic[typeof(AddRentPopupBoxView)].activeSelf)
            {
                return true;
            }

            if (viewDic.ContainsKey(typeof(RewardPopupView)) && viewDic[typeof(RewardPopupView)].activeSelf)
            {
                return true;
            }

            return false;
        }

        public void Close<T>() where T : MonoBehaviour, IView
        {
            if (viewDic.ContainsKey(typeof(T)))
            {
                // Removing the key as well lets a later Show<T> build a new instance instead of
                // looking up the destroyed one.
                Destroy(viewDic[typeof(T)]);
                viewDic.Remove(typeof(T));
            }
        }
    }
}
