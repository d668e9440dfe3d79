/*
 * Shows tenants as a sliding carousel with one TenantNeedView per tenant: the current one sits
 * centred and its wrap-around neighbours sit at x = -654 and 654. At start only the current tenant
 * and its two neighbours are loaded; the others wait off-screen at x = -3000 until LoadTenantList2
 * loads them after a slide. The arrows start DOTween moves, and m_moveOk blocks further clicks
 * until the outgoing view's tween completes. m_showIndex and m_goDemandButton track the centred
 * tenant.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using Tiny.Battle;
using Tiny.Config;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ProtoVO;

namespace Tiny.Gamelogic
{
    public class TenantDemandView : Tiny.UIFrame.UnityGuiView<TenantDemandModel>
    {
        /// <summary>
        /// Shared list from the data manager, read when the view is created; view i always belongs
        /// to tenant i.
        /// </summary>
        private List<TenantDemand> m_allTenants = Singleton<TenantDataManager2>.Instance.AllTenants;
        private List<TenantNeedView> m_allTenantViews = new List<TenantNeedView>();
        private Vector2 m_orgPos = new Vector2( 0, -690);
        private Vector2 m_leftPos = new Vector2(-654, -690);
        private Vector2 m_rightPos = new Vector2(654, -690);
        private float m_animationSpeed = 0.5f;
        /// <summary>
        /// False while a slide runs; set back to true in the tween's completion callback.
        /// </summary>
        private bool m_moveOk = true;
        private int m_showIndex;

        private Transform m_goDemandButton;

        protected override void Awake()
        {
            base.Awake();
            Singleton<SignalManager>.Instance.SetPlayerInfoClick.Dispatch(false);
            Singleton<SignalManager>.Instance.SetPlayerInfoTop.Dispatch();
        }

        /// <summary>
        /// Each tenant view is released when this view is destroyed.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            for (int i = 0; i < m_allTenantViews.Count; i++)
            {
                m_allTenantViews[i].Release();
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            LoadTenantList();

            var arrowLeft = transform.Find("imgArrowLeft");
            var arrowRight = transform.Find("imgArrowRight");
            // The arrows are moved after the tenant views are created, so they draw on top of
            // them.
            arrowLeft.SetAsLastSibling();
            arrowRight.SetAsLastSibling();
            PointerClickListener.Get(arrowLeft.gameObject).onClick = OnLeftClick;
            PointerClickListener.Get(arrowRight.gameObject).onClick = OnRightClick;

            ShowTenantItem(Singleton<TenantDataManager2>.Instance.CurrentTenantDemandIndex);
        }

        private void LoadTenantList()
        {
            for (int i = 0; i < m_allTenants.Count; i++)
            {
                // Every view is created, but only the current tenant and its two neighbours build
                // their objects now.
                TenantNeedView tmp = new TenantNeedView(m_allTenants[i], new Vector2(-3000, m_orgPos.y));
                int left = GetLeftIndex(Singleton<TenantDataManager2>.Instance.CurrentTenantDemandIndex);
                int right = GetRightIndex(Singleton<TenantDataManager2>.Instance.CurrentTenantDemandIndex);
                if (i == left || right == i || Singleton<TenantDataManager2>.Instance.CurrentTenantDemandIndex == i)
                {
                    tmp.LoadTenantView(resourceLoader, this.transform, this);
                }
                m_allTenantViews.Add(tmp);
            }
        }

        /// <summary>
        /// 加载可能没有加载出来的
        /// </summary>
        private void LoadTenantList2()
        {
            // For each tenant with no loaded view of the same tenantId, this loads the view at the
            // same index, so both lists must keep the same order.
            for (int i = 0; i < m_allTenants.Count; i++)
            {
                TenantDemand nr = m_allTenants[i];
                bool find = false;
                for (int j = 0; j < m_allTenantViews.Count; j++)
                {
                    TenantNeedView td = m_allTenantViews[j];
                    if (td.CurrentDemand.tenantId == nr.tenantId && td.GameObjectLoaded)
                    {
                        find = true;
                        break;
                    }
                }
                if (!find)
                {
                    m_allTenantViews[i].LoadTenantView(resourceLoader, this.transform, this);
                }
            }
        }

        public Transform GetCurrentGoDemandButton()
        {
            return m_goDemandButton; 
        }
        /// <summary>
        /// 获取左边的序列
        /// </summary>
        private int GetLeftIndex(int index)
        {
            
            // Wraps around: with 5 tenants, the left of 0 is 4.
            int left = index - 1; 
            if (left < 0)
            {
                left = m_allTenants.Count - 1;
            }

            return left;
        }

        /// <summary>
        /// 获取右边边的序列
        /// </summary>
        private int GetRightIndex(int index)
        {
            // Wraps around: with 5 tenants, the right of 4 is 0.
            int right = index + 1;
            if (right >= m_allTenants.Count)
            {
                right = 0;
            }
            return right;
        }

        private void SetLeftItem()
        {
            int left = GetLeftIndex(m_showIndex);
            m_allTenantViews[left].RootTransContainer.anchoredPosition = m_leftPos;
        }

        private void SetRightItem()
        {
            int right = GetRightIndex(m_showIndex);
            m_allTenantViews[right].RootTransContainer.anchoredPosition = m_rightPos;
        }
        /// <summary>
        /// 展示租客
        /// </summary>
        private void ShowTenantItem(int index)
        {
            // Centres the chosen view and, when there are two or more, places its neighbours. With
            // two, both neighbour slots hold the same other view, so the right placement wins.
            TenantNeedView td = m_allTenantViews[index];
            td.RootTransContainer.anchoredPosition = m_orgPos;
            m_showIndex = index; //记录

            if (m_allTenantViews.Count > 1)
            {
                //左边摆上
                SetLeftItem();
                //右边摆上
                SetRightItem();
            }
            m_goDemandButton = td.GetGoDemandButton();
        }
        /// <summary>
        /// 左移
        /// </summary>
        /// <param name="rightIndex">右边的那位，要成为主动</param>
        private void MoveToLeft(int rightIndex)
        {
            // The right neighbour slides to the centre while the current view slides left; the
            // bookkeeping runs only when the current view's tween completes.
            TenantNeedView curtnv = m_allTenantViews[m_showIndex];
            TenantNeedView righttnv = m_allTenantViews[rightIndex];
            curtnv.OnAnimationEnd(false);
            righttnv.OnAnimationEnd(false);
            righttnv.RootTransContainer.DOAnchorPos(m_orgPos, m_animationSpeed);
            curtnv.RootTransContainer.DOAnchorPos(m_leftPos, m_animationSpeed).onComplete = () =>
            {
                m_moveOk = true;
                LoadTenantList2();
                m_showIndex = rightIndex;
                m_goDemandButton = righttnv.GetGoDemandButton();
                // With three or more views the new right neighbour is placed. Example: 3 views
                // showing 0: view 1 moves in, 0 goes left, then view 2 is placed on the right.
                if (m_allTenantViews.Count > 2)
                {
                    SetRightItem();
                }
                curtnv.OnAnimationEnd(true);
                righttnv.OnAnimationEnd(true);
            };

        }

        /// <summary>
        /// 右移
        /// </summary>
        private void MoveToRight(int leftIndex)
        {
            // Mirror of MoveToLeft: the left neighbour slides to the centre and the current view
            // slides right.
            TenantNeedView curtnv = m_allTenantViews[m_showIndex];
            TenantNeedView lefttnv = m_allTenantViews[leftIndex];
            curtnv.OnAnimationEnd(false);
            lefttnv.OnAnimationEnd(false);
            lefttnv.RootTransContainer.DOAnchorPos(m_orgPos, m_animationSpeed);
            curtnv.RootTransContainer.DOAnchorPos(m_rightPos, m_animationSpeed).onComplete = () =>
            {
                m_moveOk = true;
                LoadTenantList2();
                m_showIndex = leftIndex;
                m_goDemandButton = lefttnv.GetGoDemandButton();
                if (m_allTenantViews.Count > 2)
                {
                    SetLeftItem();
                }
                curtnv.OnAnimationEnd(true);
                lefttnv.OnAnimationEnd(true);
            };
        }


        /// <summary>
        /// The left arrow brings in the right neighbour.
        /// </summary>
        private void OnLeftClick(GameObject go)
        {
            if (!m_moveOk)
            {
                return;
            }
            m_moveOk = false;
            int right = GetRightIndex(m_showIndex);
            // A single tenant has nowhere to move, so the lock is released at once.
            if (m_allTenantViews.Count == 1)
            {
                m_moveOk = true;
                return;
            }
            else if (m_allTenantViews.Count == 2)
            {
                // With two tenants the other view may sit in the left slot, so it is moved to the
                // right before it slides in.
                m_allTenantViews[right].RootTransContainer.anchoredPosition = m_rightPos;
                MoveToLeft(right);
            }
            else
            {
                MoveToLeft(right);
            }
        }

        /// <summary>
        /// The right arrow brings in the left neighbour.
        /// </summary>
        private void OnRightClick(GameObject go)
        {
            if (!m_moveOk)
            {
                return;
            }
            m_moveOk = false;
            int left = GetLeftIndex(m_showIndex);
            if (m_allTenantViews.Count == 1)
            {
                m_moveOk = true;
                return;
            }
            else if (m_allTenantViews.Count == 2)
            {
                // Mirror of the two-tenant case in OnLeftClick: the other view is put in the left
                // slot before it slides in.
                m_allTenantViews[left].RootTransContainer.anchoredPosition = m_leftPos;
                MoveToRight(left);
            }
            else
            {
                MoveToRight(left);
            }
        }
    }
}
