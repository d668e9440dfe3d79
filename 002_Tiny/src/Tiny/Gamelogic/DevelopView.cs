/*
 * Draws the research tree. Node icons from DevelopDataManager are spawned from a pool, joined by
 * stretched lines, and cut off after the first not-yet-activated stage that gets a stage icon.
 * LoadTree builds everything and sizes the scroll content to the row count, then a coroutine
 * scrolls to the node of interest once layout has run. Clicking an icon opens a detail panel
 * listing unlock entries, task conditions and rewards. Its activate button sends the request to
 * BattleModel and marks the node or stage active locally. DevelopBindData components on clickable
 * objects carry the node, stage or skip id that a click refers to.
 */
using UnityEngine;
using UnityEngine.UI;
using Tiny.Config;
using System.Collections;
using System.Collections.Generic;
using System;
using Tiny.Asset;
using Tiny.UIFrame;
using Tiny.Utility;
using MonoEngine;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 研发View
    /// </summary>
    public class DevelopView : UnityGuiView<DevelopModel>
    {
        /// <summary>
        /// Fetched once, when the view object is constructed, and not on each LoadTree.
        /// </summary>
        private Dictionary<int, DevelopNode> m_allNodes = Singleton<DevelopDataManager>.Instance.Nodes;
        private DevelopPosition m_dp = Singleton<DevelopDataManager>.Instance.NodePosition;

        private List<FreeObject> m_nodeObject = new List<FreeObject>();
        private Transform m_parent;
        /// <summary>
        /// Original AllContent size; its height is used as the height of one row when LoadTree
        /// sizes the content.
        /// </summary>
        private Vector2 m_parentSizeDelta;

        private GameObject m_detaileUI;//研发详细
        private GameObject m_canActiveUI;
        /// <summary>
        /// True while a detail panel is open; it blocks a second panel until the panel is closed or
        /// an activation clears it.
        /// </summary>
        private bool m_showDetail;

        private ScrollRect m_scorllRect;
        private DevelopNode m_currentScorllNode;
        /// <summary>
        /// Resting position of the scroll view, restored after LoadTree moves it off to the side.
        /// </summary>
        private Vector2 m_svPos;

        /// <summary>
        /// The one node effect currently shown; HideNodeFx turns it off before another is chosen.
        /// </summary>
        private Transform m_fxNode;

        private Pool m_pool = Singleton<DevelopDataManager>.Instance.PoolIcon;

#region 预加载UI控件

        protected override void Awake()
        {
            base.Awake();

            m_scorllRect = transform.Find("imgbg/Scroll View").GetComponent<ScrollRect>();
            m_svPos = m_scorllRect.rectTransform().anchoredPosition;
            m_parent = transform.Find("imgbg/Scroll View/Viewport/Content/AllContent");
            m_parentSizeDelta = m_parent.GetComponent<RectTransform>().sizeDelta;
        
            PointerClickListener.Get(transform.Find("imgbg/imgClose/imgArea").gameObject).onClick = OnClosedClick;

            // OnInitialize relies on this listener to draw the tree when no nodes are loaded yet.
            Singleton<SignalManager>.Instance.UpdateDevelopListUI.AddListener(LoadTree);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Singleton<SignalManager>.Instance.UpdateDevelopListUI.RemoveListener(LoadTree);
        }
#endregion

#region 初始化数据

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // With no nodes yet, only a request is sent, and drawing is left to the
            // UpdateDevelopListUI listener.
            if (m_allNodes.Count == 0)
            {
                Singleton<DevelopDataManager>.Instance.ReqDevelopList();
            }
            else {                
                LoadTree();
            }
            Debug.LogWarning("DevelopView OnInitialize");
        }

        private Transform InstantiateNode(DevelopNode node)
        {
            FreeObject tempGos = m_pool.SpawnOut("DevelopIcon");
            tempGos.ActiveTransform.SetParent(m_parent, false);
            // Node.Position is used directly as the anchored position inside AllContent.
            tempGos.ActiveTransform.rectTransform().anchoredPosition = node.Position;
            // Each spawned icon is registered through AddIconFo; LoadTree calls ClearIconFo before
            // spawning any.
            Singleton<DevelopDataManager>.Instance.AddIconFo(tempGos);
            return tempGos.ActiveTransform;
        }


        private void LoadTree()
        {
            Singleton<DevelopDataManager>.Instance.ClearIconFo();

            int lastAsParentRowIndex = 0;//第一个属于父类的x值
            int maxRows = 0;//总行数
            bool hasGoStage = false;//有阶段图标
            Dictionary<int, DevelopNode> stageNodes = new Dictionary<int, DevelopNode>();//如果有阶段图标的话，把阶段图标的下1个点放入此队列
            foreach (KeyValuePair<int, DevelopNode> item in m_allNodes)
            {
                DevelopNode node = item.Value;
                Transform nodeGo = null;

                // Walks the nodes in dictionary order. The first node whose stage has IFUnlock
                // other than 1 and is not activated, and that passes one of the three stage
                // checks, gets a stage icon. Its row x becomes the cut-off, and hasGoStage then
                // stops any further stage icon. A node that passes none of the checks is drawn
                // like any other.
                if (node.Stage.StageConfig.IFUnlock != 1 && node.Stage.Actived == false)
                {
                    if (hasGoStage == false && Singleton<DevelopDataManager>.Instance.CanActiveByStage(node.Stage))
                    {
                        nodeGo = InstantiateNode(node);
                        ShowStageCanActive(nodeGo,node);
                        lastAsParentRowIndex = node.x;
                        hasGoStage = true;
                    }
                    else if (hasGoStage == false && Singleton<DevelopDataManager>.Instance.ActvingByStageParentNode(node.Stage))
                    {
                        nodeGo = InstantiateNode(node);
                        ShowStageActiving(nodeGo, node);
                        lastAsParentRowIndex = node.x;
                        hasGoStage = true;
                    }
                    else if (hasGoStage == false && Singleton<DevelopDataManager>.Instance.AllUnActiveByStage(node.Stage))
                    {
                        nodeGo = InstantiateNode(node);
                        ShowStageUnActive(nodeGo, node);
                        lastAsParentRowIndex = node.x;
                        hasGoStage = true;
                    }
                }

                // Before a cut-off every node is drawn; after it, only nodes on rows up to and
                // including the cut-off row, so the tree ends at that stage. The stage node itself
                // passes here too and keeps the icon it already spawned.
                if (hasGoStage == false || node.x <= lastAsParentRowIndex)
                {
                    if (nodeGo == null)
                    {
                        nodeGo = InstantiateNode(node);
                        // Ordinary icons go to the back, so stage icons, moved to the front in
                        // GetStageImage, draw over them.
                        nodeGo.SetAsFirstSibling();
                    }
                    ShowText(nodeGo, node);
                    ShowLine(nodeGo, node);
                    ShowNodeIcon(nodeGo, node);

                    if (node.x > maxRows)
                    {
                        maxRows = node.x;
                    }
                    node.NodeObject = nodeGo;

                    // Records the first drawn node on each stage's start row, only before a
                    // cut-off, for the stage headers drawn below.
                    if (stageNodes.ContainsKey(node.x) == false && node.Stage.StartRowIndex == node.x && hasGoStage == false) {
                        stageNodes.Add(node.x,node);
                    }
                }
            }

            //获取显示中间的当前最高等级
            int currentLv = int.MinValue;
            // m_currentScorllNode defaults to the activated node with the highest Nums;
            // ReflashScorview may replace it.
            foreach (KeyValuePair<int, DevelopNode> item in m_allNodes)
            {
                DevelopNode node = item.Value;
                if (node.Actived && node.PointConfig.Nums > currentLv)
                {
                    currentLv = node.PointConfig.Nums;
                    m_currentScorllNode = node;
                }
            }

            //显示阶段
            foreach (KeyValuePair<int, DevelopNode> item in stageNodes)
            {
                DevelopNode node = item.Value;                
                // Stages that start at row 0 get no header.
                if (node.Stage.StartRowIndex != 0)
                {
                    RectTransform rect = node.NodeObject.GetComponent<RectTransform>();
                    RectTransform stageRect = node.NodeObject.Find("imgStage").GetComponent<RectTransform>();

                    // Offsetting the child by minus the node's x puts the header at AllContent's x
                    // origin, whatever column the node is in; a node at x 240 gives the header x
                    // -240.
                    float xdiff = -rect.anchoredPosition.x;//子控件到父控件的差
                    stageRect.anchoredPosition = new Vector2(xdiff,stageRect.anchoredPosition.y);
                    stageRect.gameObject.SetActive(true);
                    stageRect.Find("imgTitle/txtTitle").GetComponent<Text>().text = node.Stage.StageConfig.Name;
                }
            }

            // Turns the highest row index into a row count: rows 0 to 7 give 8, and the content
            // becomes 8 times the original height.
            maxRows++;
            RectTransform allContentRectTransform = m_parent.GetComponent<RectTransform>();
            allContentRectTransform.sizeDelta = new Vector2(m_parentSizeDelta.x, m_parentSizeDelta.y * maxRows);
            // The scroll Content gets the same height, with its width delta set to 0.
            allContentRectTransform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, allContentRectTransform.sizeDelta.y);
            foreach (KeyValuePair<int, DevelopNode> item in m_allNodes)
            {
                DevelopNode node = item.Value;
                // Fraction of the height measured from the bottom: row 0 gives 1 (the top), and
                // row 4 of 8 gives 0.5. ReflashScorview scrolls by this value.
                node.xHeigthPercent = 1f - ((float)node.x / (float)maxRows);
            }
            
            //移出当前显示，再进入
            m_scorllRect.rectTransform().anchoredPosition = new Vector2(1000f, m_svPos.y);
            // The task is named by the current ticks, so each rebuild starts its own task.
            new Tiny.Coroutine.Task(DateTime.Now.Ticks.ToString(), ReflashScorview());
        }

        private IEnumerator ReflashScorview()
        {
            // Waits to the end of the frame so the new content size is in place before the
            // normalized scroll position is set.
            yield return new WaitForEndOfFrame();
            
            Debug.Log("DevelopView.LoadTree ReflashScorview");
            DevelopNode redPointNode = Singleton<DevelopDataManager>.Instance.GetRedPointNode();
            // Scroll target priority: the red-point node while learning, else the manager's
            // CurrentNode, else the highest activated node found in LoadTree.
            if(Singleton<DevelopDataManager>.Instance.IsLearning){
                if (redPointNode != null)
                {
                    m_currentScorllNode = redPointNode;
                }
            }
            else if (Singleton<DevelopDataManager>.Instance.CurrentNode != null)
            {
                m_currentScorllNode = Singleton<DevelopDataManager>.Instance.CurrentNode;
            }
            //垂直居中//
            float npvar = 1.0f;
            // With p = xHeigthPercent, both branches come to 2p - 0.5: p 0.75 gives 1.0, p 0.5
            // gives 0.5, and p 0.3 gives 0.1.
            float xdiff = 0.5f - m_currentScorllNode.xHeigthPercent;
            if (xdiff >= 0)
            {
                npvar = m_currentScorllNode.xHeigthPercent - xdiff;
            }
            else {
                npvar = m_currentScorllNode.xHeigthPercent + Math.Abs(xdiff);
            }
            m_scorllRect.verticalNormalizedPosition = npvar;
            
            // A current stage opens its detail panel at once, but only if the stage can be
            // activated.
            if (Singleton<DevelopDataManager>.Instance.CurrentStage != null)
            {
                ShowNodeDetaile(Singleton<DevelopDataManager>.Instance.CurrentStage);
            }

            //移出当前显示，再进入
            m_scorllRect.rectTransform().anchoredPosition = m_svPos;          

            // While learning, the guide finger is parented to the red-point node's icon, so it
            // moves with the scroll.
            if (Singleton<DevelopDataManager>.Instance.IsLearning && redPointNode!=null)
            {
                RectTransform finger = Singleton<GuideManager>.Instance.GetHelperFinger((Vector2)Tools.GetWorldUIToLocalUIPoint(Tiny.Utility.MonoSingleton<UIManager>.Instance.bottomCanvas, m_currentScorllNode.NodeObject.position), FingerDir.norLeft);
                finger.SetParent(m_currentScorllNode.NodeObject, false);
                finger.rectTransform().anchoredPosition = new Vector2(0,0);
            }
        }

        /// <summary>
        /// 显示节点图标状态
        /// </summary>
        /// <param name="nodeGo"></param>
        /// <param name="node"></param>
        private void ShowNodeIcon(Transform nodeGo, DevelopNode node)
        {
            // Order matters: a node that reports several states shows the first of Actived,
            // Activing, CanActive and UnActive; a node with none of them gets no state visuals.
            if (node.Actived)
                ShowActived(nodeGo, node);
            else if (node.Activing)
                ShowActiving(nodeGo, node);
            else if (node.CanActive)
                ShowCanActive(nodeGo, node);
            else if (node.UnActive)
                ShowUnActive(nodeGo, node);
        }

        /// <summary>
        /// 显示连接线
        /// </summary>
        private void ShowLine(Transform trans, DevelopNode node)
        {
            Transform imgRightline = trans.Find("imgRightLine");//长
            Transform imgLeftline = trans.Find("imgLeftLine");//长
            Transform imgVline = trans.Find("imgVLine");//短
            Transform rightLineTwo = trans.Find("imgRightLine2");//长 向右上方
            Transform leftLineTwo = trans.Find("imgLeftLine2");//长 向左上方
            if (node.Parents.Count > 0)
            {
                foreach (DevelopNode parent in node.Parents)
                {
                    // row counts the columns (y) between parent and node, and colum counts the
                    // rows (x) between them, both excluding the two ends, so neighbours give 0.
                    float row = Mathf.Abs(parent.y - node.y) - 1;//同级差
                    float colum = Mathf.Abs(parent.x - node.x) - 1;//父级差

                    // A parent at a smaller y uses the left lines. The diagonal imgLeftLine2 grows
                    // in height by RowOffset per skipped row; otherwise imgLeftLine grows in width
                    // by ColumOffset per skipped column. A parent two rows up (colum 1) gives base
                    // height + RowOffset.
                    if (parent.y < node.y)//左
                    {
                        if (colum > 0)
                        {
                            RectTransform rtf = leftLineTwo.GetComponent<RectTransform>();
                            // The stretch is added to the size that the data manager returns for
                            // this line's name, not to rtf.sizeDelta directly.
                            Singleton<DevelopDataManager>.Instance.AddLIconLineSize( leftLineTwo.name,rtf.sizeDelta);
                            Vector2 size = Singleton<DevelopDataManager>.Instance.GetIconLineSize(leftLineTwo.name);
                            rtf.sizeDelta = new Vector2(size.x, size.y + m_dp.RowOffset * colum);
                            leftLineTwo.gameObject.SetActive(true);
                        }
                        else
                        {
                            RectTransform rtf = imgLeftline.GetComponent<RectTransform>();
                            Singleton<DevelopDataManager>.Instance.AddLIconLineSize(imgLeftline.name, rtf.sizeDelta);
                            Vector2 size = Singleton<DevelopDataManager>.Instance.GetIconLineSize(imgLeftline.name);
                            rtf.sizeDelta = new Vector2(size.x + m_dp.ColumOffset * row, size.y);
                            imgLeftline.gameObject.SetActive(true);
                        }
                    }
                    else if (parent.y > node.y)//右
                    {
                        if (colum > 0)
                        {
                            RectTransform rtf = rightLineTwo.GetComponent<RectTransform>();
                            Singleton<DevelopDataManager>.Instance.AddLIconLineSize(rightLineTwo.name, rtf.sizeDelta);
                            Vector2 size = Singleton<DevelopDataManager>.Instance.GetIconLineSize(rightLineTwo.name);
                            rtf.sizeDelta = new Vector2(size.x, size.y + m_dp.RowOffset * colum);
                            rightLineTwo.gameObject.SetActive(true);
                        }
                        else
                        {
                            RectTransform rtf = imgRightline.GetComponent<RectTransform>();
                            Singleton<DevelopDataManager>.Instance.AddLIconLineSize(imgRightline.name, rtf.sizeDelta);
                            Vector2 size = Singleton<DevelopDataManager>.Instance.GetIconLineSize(imgRightline.name);
                            rtf.sizeDelta = new Vector2(size.x + m_dp.ColumOffset * row, size.y);
                            imgRightline.gameObject.SetActive(true);
                        }
                    }
                    else if (parent.y == node.y)//中
                    {
                        RectTransform rtf = imgVline.GetComponent<RectTransform>();
                        Singleton<DevelopDataManager>.Instance.AddLIconLineSize(imgVline.name, rtf.sizeDelta);
                        Vector2 size = Singleton<DevelopDataManager>.Instance.GetIconLineSize(imgVline.name);
                        rtf.sizeDelta = new Vector2(size.x, size.y + m_dp.RowOffset * colum);
                        imgVline.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// 显示图标
        /// </summary>
        private Image ShowIcon(Transform trans, DevelopNode node)
        {
            Transform iconImgTrans = trans.Find("imgIcon");
            Image iconSprit = iconImgTrans.GetComponent<Image>();
            iconSprit.sprite = Singleton<DevelopDataManager>.Instance.GetIconSprit(node.PointConfig.Pic);
            iconImgTrans.gameObject.SetActive(true);
            return iconSprit;
        }

        /// <summary>
        /// 显示文字
        /// </summary>
        private void ShowText(Transform trans, DevelopNode node)
        {
            Transform txtbg = trans.Find("imgtxtbg");
            txtbg.Find("txtIndex").GetComponent<Text>().text = node.PointConfig.Nums.ToString();
            txtbg.Find("txtName").GetComponent<Text>().text = node.PointConfig.Name;
        }

        /// <summary>
        /// 已激活
        /// </summary>
        private void ShowActived(Transform trans, DevelopNode node)
        {
            Image img = ShowIcon(trans, node);
            // The click is wired on the icon image, and the bound node tells the handler which
            // detail panel to open.
            DevelopBindData db = img.gameObject.GetComponent<DevelopBindData>();
            if (db == null)
            {
                db = img.gameObject.AddComponent<DevelopBindData>();
            }
            db.Node = node;
            db.Stage = null;
            PointerClickListener.Get(img.gameObject).onClick = OnNodeActivedClick;
            // A node with no parents also shows the unlock background.
            if (node.Parents.Count == 0)
            {
                trans.Find("imgUnlockbg").gameObject.SetActive(true);
            }

            ShowNodeFx(trans,node);
        }

        /// <summary>
        /// 可激活
        /// </summary>
        private void ShowCanActive(Transform trans, DevelopNode node)
        {
            Image img = ShowIcon(trans, node);

            Transform refImg = trans.Find("imgHalfLockbg");
            refImg.gameObject.SetActive(true);

            // Each can-activate node drawn raises the develop red point and refreshes the helper
            // icon, so a rebuild sends these signals once per such node.
            trans.Find("imgRedPoint").gameObject.SetActive(true);
            Singleton<SignalManager>.Instance.UpdateDevelopRedPoint.Dispatch(true);
            HelperSignal.RefreshHelperSignal.Dispatch();//刷新讨伐图标
            
            DevelopBindData db = refImg.gameObject.GetComponent<DevelopBindData>();
            if (db == null)
            {
                db = refImg.gameObject.AddComponent<DevelopBindData>();
            }
            db.Node = node;
            db.Stage = null;
            // Uses the same handler as an activing node; the detail panel picks what to show from
            // the node's state.
            PointerClickListener.Get(refImg.gameObject).onClick = OnNodeActivingClick;

            ShowNodeFx(trans, node);
            
        }

        /// <summary>
        /// 激活中
        /// </summary>
        private void ShowActiving(Transform trans, DevelopNode node)
        {
            Image img = ShowIcon(trans, node);
            Transform refImg = trans.Find("imgLockbg");
            refImg.gameObject.SetActive(true);
            DevelopBindData db = refImg.gameObject.GetComponent<DevelopBindData>();
            if (db == null)
            {
                db = refImg.gameObject.AddComponent<DevelopBindData>();
            }
            db.Node = node;
            db.Stage = null;
            PointerClickListener.Get(refImg.gameObject).onClick = OnNodeActivingClick;
            ShowNodeFx(trans, node);
        }
                
        /// <summary>
        /// 未激活
        /// </summary>
        private void ShowUnActive(Transform trans, DevelopNode node)
        {
            // Unactive nodes get only the question background and no click handler.
            trans.Find("imgAskbg").gameObject.SetActive(true);
            ShowNodeFx(trans, node);
        }

        private void ShowNodeFx(Transform trans, DevelopNode node)
        {
            // Highlights only the icon whose TypeId matches CurrentNode, and only when no
            // CurrentStage is set; ShowStageFx covers the stage case.
            if (Singleton<DevelopDataManager>.Instance.CurrentNode != null && Singleton<DevelopDataManager>.Instance.CurrentStage == null && node.PointConfig.TypeId == Singleton<DevelopDataManager>.Instance.CurrentNode.PointConfig.TypeId)
            {
                // Any earlier effect is turned off first, so m_fxNode tracks at most one node
                // effect and its looping warning sound.
                HideNodeFx();
                bool ifShow = true;
                // No effect is shown when the current node is unactive in a stage where everything
                // is unactive; ShowStageFx highlights the stage icon in that case.
                if (Singleton<DevelopDataManager>.Instance.CurrentNode.UnActive && Singleton<DevelopDataManager>.Instance.AllUnActiveByStage(Singleton<DevelopDataManager>.Instance.CurrentNode.Stage))
                {
                    ifShow = false;
                }

                if (ifShow)
                {
                    if (m_fxNode == null)
                    {
                        m_fxNode = trans.Find("fx_11");
                        m_fxNode.gameObject.SetActive(true);
                        AudioManager.Instance.PlayEffectLoop("ui_warning");
                    }
                }
            }
        }

        private void HideNodeFx()
        {
            if (m_fxNode != null)
            {
                m_fxNode.gameObject.SetActive(false);
                m_fxNode = null;
            }
        }

        private Image GetStageImage(Transform trans, DevelopNode node)
        {
            Transform stageRoot = trans.Find("imgNextStage");
            Image stageImage = stageRoot.GetComponent<Image>();
            stageImage.sprite = resourceLoader.LoadSprite(node.Stage.StageConfig.Pic);
            stageRoot.Find("txtName").GetComponent<Text>().text = node.Stage.StageConfig.Name;
            // Shifted to AllContent's x origin, the same way as the stage headers in LoadTree.
            float xdiff = - trans.GetComponent<RectTransform>().anchoredPosition.x;//子控件到父控件的差
            RectTransform stageRect = stageRoot.GetComponent<RectTransform>();
            stageRect.anchoredPosition = new Vector2(xdiff, stageRect.anchoredPosition.y);
            stageRoot.gameObject.SetActive(true);
            // Moves the whole node icon to the front, so the stage panel draws over neighbouring
            // icons.
            trans.SetAsLastSibling();
            return stageImage;
        }

        private void ShowStageActiving(Transform trans, DevelopNode node)
        {
            Image stageImage = GetStageImage(trans, node);            
            stageImage.transform.Find("imgActiving").gameObject.SetActive(true);
            ShowStageFx(stageImage);
        }

        private void ShowStageUnActive(Transform trans, DevelopNode node)
        {
            Image stageImage = GetStageImage(trans, node);
            stageImage.transform.Find("imgUnActive").gameObject.SetActive(true);
            ShowStageFx(stageImage);
        }

        private void ShowStageCanActive(Transform trans, DevelopNode node)
        {
            Image stageImage = GetStageImage(trans, node);
            Transform canActive = stageImage.transform.Find("imgCanActive");
            canActive.gameObject.SetActive(true);
            ShowStageFx(stageImage);
            stageImage.transform.Find("imgStageRedPoint").gameObject.SetActive(true);

            Singleton<SignalManager>.Instance.UpdateDevelopRedPoint.Dispatch(true);
            HelperSignal.RefreshHelperSignal.Dispatch();//刷新讨伐图标

            DevelopBindData db = canActive.gameObject.GetComponent<DevelopBindData>();
            if (db == null)
            {
                db = canActive.gameObject.AddComponent<DevelopBindData>();
            }
            // Binds the stage rather than a node, so the click opens the stage version of the
            // detail panel.
            db.Stage = node.Stage;
            db.Node = null;
            PointerClickListener.Get(canActive.gameObject).onClick = OnStageCanActiveClick;
            // While learning, the guide finger goes to the stage only when no node has a red
            // point, so a pending node takes precedence.
            if (Singleton<DevelopDataManager>.Instance.IsLearning && Singleton<DevelopDataManager>.Instance.GetRedPointNode() == null)
            {
                RectTransform finger = Singleton<GuideManager>.Instance.GetHelperFinger((Vector2)Tools.GetWorldUIToLocalUIPoint(Tiny.Utility.MonoSingleton<UIManager>.Instance.bottomCanvas, stageImage.transform.position), FingerDir.norLeft);
                finger.SetParent(stageImage.transform, false);
                finger.rectTransform().anchoredPosition = new Vector2(0, 0);
            }
        }

        private void ShowStageFx(Image img)
        {
            // The stage effect shows whenever a CurrentStage exists, or when the current node is
            // unactive in a fully unactive stage; here the warning sound plays once instead of
            // looping.
            bool ifShow = false;
            if (Singleton<DevelopDataManager>.Instance.CurrentStage != null)
            {
                ifShow = true;
            }
            else if (Singleton<DevelopDataManager>.Instance.CurrentNode != null)
            {
                if (Singleton<DevelopDataManager>.Instance.CurrentNode.UnActive && Singleton<DevelopDataManager>.Instance.AllUnActiveByStage(Singleton<DevelopDataManager>.Instance.CurrentNode.Stage))
                {
                    ifShow = true;
                }
            }


            if (ifShow)
            {
                img.transform.Find("Xiao_fx_5_stage").gameObject.SetActive(true);
                AudioManager.Instance.PlayEffect("ui_warning");
            }
        }
#endregion

#region Model

        /// <summary>
        /// 研发详细
        /// </summary>
        private void ShowNodeDetaile(DevelopNode node)
        {
            // Unactive nodes have no detail panel.
            if (node.UnActive)
            {
                return;
            }
            ShowNodeDetaile(node,null,0);
        }
        private void ShowNodeDetaile(DevelopStage stage)
        {
            // Stage details open only while the stage can be activated.
            if (Singleton<DevelopDataManager>.Instance.CanActiveByStage(stage) == false)
            {
                return;
            }
            ShowNodeDetaile(null, stage,1);
        }
        /// <summary>
        /// dtype 0 is the node panel and 1 is the stage panel; the DevelopBindData on the clicked
        /// object supplies the node or stage.
        /// </summary>
        private void ShowNodeDetaile(GameObject go,int dtype)
        {
            DevelopBindData db = go.GetComponent<DevelopBindData>();
            ShowNodeDetaile(db.Node, db.Stage, dtype);
        }

        /// <summary>
        /// 加载UI研发详细
        /// </summary>
        private void ShowNodeDetaile(DevelopNode node,DevelopStage stage,int dtype)
        {
            // Only one panel at a time: m_showDetail is cleared by the close handler or by an
            // activation click.
            if (m_showDetail)
            {
                return;
            }
            // Opening a panel turns off the node effect.
            HideNodeFx();

            m_showDetail = true;
            // The panel is instantiated fresh each time and destroyed again by the close and
            // activate handlers.
            m_detaileUI = resourceLoader.Instantiate("NodeDetaile", null);
            m_detaileUI.transform.SetParent(transform, false);
            PointerClickListener.Get(m_detaileUI.transform.Find("pneClose").GetComponent<Image>().gameObject).onClick = OnDetaileClosedClick;
            PointerClickListener.Get(m_detaileUI.transform.Find("imgbg/imgClose/imgArea").gameObject).onClick = OnDetaileClosedClick;

            //背景，最外层，名字，描述，列表父级位置，完成条件父级位置           
            Transform bgTrans = m_detaileUI.transform.Find("imgbg");            
            RectTransform bgTransRt = bgTrans.GetComponent<RectTransform>();
            // Original panel size; every resize below is computed from it plus yadd, so repeated
            // resizes do not compound.
            Vector2 oldNodeTransRtSizeDelta = bgTransRt.sizeDelta;
            Text desc = m_detaileUI.transform.Find("imgbg/txtDesc").GetComponent<Text>();
            Text nodeName = m_detaileUI.transform.Find("imgbg/txtName").GetComponent<Text>();
            List<DevelopUnlockConfig> configs=null;

            if (dtype ==0)//研发Detaile
            {
                nodeName.text = node.PointConfig.Name;

                //之前显示过的在这里            
                Transform NodePlace = m_detaileUI.transform.Find("imgbg/NodePlace");
                // The panel shows a freshly instantiated icon, not a pooled one, with the node's
                // current state.
                GameObject iconGo = resourceLoader.Instantiate("DevelopIcon",null);
                iconGo.transform.SetParent(bgTrans, false);
                // Placed at the NodePlace marker's position within the panel background.
                iconGo.GetComponent<RectTransform>().anchoredPosition = NodePlace.GetComponent<RectTransform>().anchoredPosition;
                ShowNodeIcon(iconGo.transform, node);
                ShowText(iconGo.transform, node);            
                desc.text = node.PointConfig.Dec;
                
                configs = node.UnlockConfigs;
            }
            else if (dtype == 1)//Stage Detaile
            {
                nodeName.text = stage.StageConfig.Name;
                Image stageImage = m_detaileUI.transform.Find("imgbg/imgStagebg").GetComponent<Image>();
                stageImage.sprite = resourceLoader.LoadSprite(stage.StageConfig.Pic);
                stageImage.gameObject.SetActive(true);

                desc.text = stage.StageConfig.Dec;
                
                configs = stage.UnlockConfigs;
            }
            
            // Unlock entries go under imgUnlockbg, which is only activated when there is at least
            // one entry.
            Transform listFatherTransform = m_detaileUI.transform.Find("imgbg/imgUnlockbg");
            RectTransform listListFatherTransformRt = listFatherTransform.GetComponent<RectTransform>();
            // The container's original height is used as the height of one entry.
            float itemHeigh = listListFatherTransformRt.sizeDelta.y;
            float yadd = 0;//y偏移百分比累计
            Vector2 listFatherTransformPos = listListFatherTransformRt.anchoredPosition;
            int configNum = configs.Count;
            if (configNum > 0)
            {               
                // Entries start 45 units down and step down by itemHeigh. With a height of 80 and
                // 3 entries they sit at y -45, -125 and -205, and the container becomes 240 tall.
                Vector2 firstItemPos = new Vector2(0, -45);            

                for (int i = 0; i < configNum; i++)
                {
                    float yOffset = i * itemHeigh;                
                    Vector2 position = new Vector2(firstItemPos.x, firstItemPos.y - yOffset);
                    DevelopUnlockConfig uc = configs[i];
                    GameObject go = resourceLoader.Instantiate("NodeUnlockOther", null);
                    go.transform.SetParent(listFatherTransform, false);

                    Text txtReach = go.transform.Find("txtUnlock").GetComponent<Text>();                
                    Transform imgNav = go.transform.Find("imgNav");

                    if (node!=null)
                    {
                        // Activated nodes show Desc3 and the others Desc1; the stage branch below
                        // does the same.
                        if (node.Actived)
                        {
                            txtReach.text = uc.Desc3;
                        }
                        else {
                            txtReach.text = uc.Desc1;
                        }

                        DevelopBindData db = imgNav.gameObject.GetComponent<DevelopBindData>();
                        if (db == null)
                        {
                            db = imgNav.gameObject.AddComponent<DevelopBindData>();
                        }
                        // Navigation target for this entry; GoNav opens it.
                        db.UnlockSkipId = uc.UnlockSkipID;
                        PointerClickListener.Get(imgNav.gameObject).onClick = OnNodeUnlockNav;
                    }
                    else if(stage!=null)
                    {
                        if (stage.Actived)
                        {
                            txtReach.text = uc.Desc3;
                        }
                        else
                        {
                            txtReach.text = uc.Desc1;
                        }

                        DevelopBindData db = imgNav.gameObject.GetComponent<DevelopBindData>();
                        if (db == null)
                        {
                            db = imgNav.gameObject.AddComponent<DevelopBindData>();
                        }
                        db.UnlockSkipId = uc.UnlockSkipID;
                        PointerClickListener.Get(imgNav.gameObject).onClick = OnStageUnlockNav;
                    }

                    go.transform.Find("txtName").GetComponent<Text>().text = uc.Desc2;
                    go.transform.Find("imgIcon").GetComponent<Image>().sprite = resourceLoader.LoadSprite(uc.UnlockICON);
                    go.GetComponent<RectTransform>().anchoredPosition = position;
                }

                listFatherTransform.gameObject.SetActive(true);
                listListFatherTransformRt.sizeDelta = new Vector2(listListFatherTransformRt.sizeDelta.x, itemHeigh * configNum);                                           
                yadd += listListFatherTransformRt.sizeDelta.y;          
                // The panel grows by the list's height.
                bgTransRt.sizeDelta = new Vector2(oldNodeTransRtSizeDelta.x, oldNodeTransRtSizeDelta.y + yadd);
            }
            
            //还未激活或者可激活
            if (dtype == 0 && (node.Activing || node.CanActive))
            {
                // Example: after a 240 list, yadd becomes 240 + 10 + 30.5 = 280.5, so the first
                // condition row sits 280.5 below the list position and each next row 61 lower.
                yadd += 10;

                //激活条件父级添加高亮
                float titleHeight = 61;
                yadd += titleHeight/2;
                Vector2 conditionPostion = listFatherTransformPos - new Vector2(0, yadd);
                int num = node.UnlockTaskConfigs.Count;
                if (num > 0)
                {
                    for (int i = 0; i < num; i++)
                    {
                        float yOffset = i * titleHeight;
                        Vector2 position = new Vector2(conditionPostion.x, conditionPostion.y - yOffset);
                        TaskListConfig tsk = node.UnlockTaskConfigs[i];

                        GameObject go = resourceLoader.Instantiate("NodeCondition", null);
                        go.transform.SetParent(bgTrans, false);                        
                        go.GetComponent<RectTransform>().anchoredPosition = position;

                        // Completion comes from the node's finishTaskId, and progress comes from
                        // TaskSysManager's task data.
                        bool isFinish = node.Data.finishTaskId.Contains(tsk.TypeId);
                        TaskData td = Singleton<TaskSysManager>.Instance.GetDevelopTaskDataByConfigId(tsk.TypeId);

                        Text conditionDesc = go.transform.Find("txtCondition").GetComponent<Text>();
                        Text name = go.transform.Find("txtConditionName").GetComponent<Text>();
                        if (isFinish)
                        {
                            go.transform.Find("imgBluebg").gameObject.SetActive(true);
                            conditionDesc.text = "<color=#9ea1ff>激活条件：</color>";
                            name.text = tsk.TaskTitleLeft;
                            go.transform.Find("imgConditionOk").gameObject.SetActive(true);
                        }
                        else
                        {
                            Transform imgGraybg = go.transform.Find("imgGraybg");
                            imgGraybg.gameObject.SetActive(true);
                            conditionDesc.text = "<color=#e3e7f0>激活条件：</color>";
                            // TaskTitleRight adds progress such as 3/5 after the title.
                            if (tsk.TaskTitleRight)
                            {
                                name.text = tsk.TaskTitleLeft + td.progressVal.ToString() + "/" + tsk.TaskTargetData.ToString();
                            }
                            else
                            {
                                name.text = tsk.TaskTitleLeft;
                            }

                            go.transform.Find("imgConditionNav").gameObject.SetActive(true);                            
                            DevelopBindData db = imgGraybg.gameObject.GetComponent<DevelopBindData>();
                            if (db == null)
                            {
                                db = imgGraybg.gameObject.AddComponent<DevelopBindData>();
                            }
                            // TaskSkipID is read at the same index i, so it must line up with
                            // UnlockTaskConfigs.
                            db.UnlockSkipId = node.PointConfig.TaskSkipID[i];                            
                            PointerClickListener.Get(imgGraybg.gameObject).onClick = OnConditionNav;
                        }
                    }
                    // Adds the rows' total height minus the half title already counted: two rows
                    // take yadd from 280.5 to 372.
                    yadd += titleHeight * num - titleHeight / 2;                                      
                    bgTransRt.sizeDelta = new Vector2(oldNodeTransRtSizeDelta.x, oldNodeTransRtSizeDelta.y + yadd);
                }
                
                //激活报酬                
                yadd = ShowCondition(yadd, listFatherTransformPos, node.PointConfig.UnlockRewardCount, node.UnlockItemConfigs);
                // Rewards stack below the conditions, and the panel is resized again from its
                // original size.
                bgTransRt.sizeDelta = new Vector2(oldNodeTransRtSizeDelta.x, oldNodeTransRtSizeDelta.y + yadd);
            }
            else if (dtype == 1 && stage.Actived==false) {
                yadd = ShowCondition(yadd, listFatherTransformPos, stage.StageConfig.UnlockRewardCount, stage.UnlockItemConfigs);
                bgTransRt.sizeDelta = new Vector2(oldNodeTransRtSizeDelta.x, oldNodeTransRtSizeDelta.y + yadd);
            }

            // The activate button appears for a node that can be activated or for any stage not
            // yet activated, and binds that node or stage for its handler.
            if (node!=null && node.CanActive)
            {
                Transform parent = ShowStageOrNodeCanActiveClick(bgTrans);
                DevelopBindData db = parent.gameObject.GetComponent<DevelopBindData>();
                if (db == null)
                {
                    db = parent.gameObject.AddComponent<DevelopBindData>();
                }
                db.Node = node;
                db.Stage = null;
                PointerClickListener.Get(parent.gameObject).onClick = OnHandleCanActiveClick;
            }
            else if (stage!=null && stage.Actived==false)
            {
                Transform parent = ShowStageOrNodeCanActiveClick(bgTrans);
                DevelopBindData db = parent.gameObject.GetComponent<DevelopBindData>();
                if (db == null)
                {
                    db = parent.gameObject.AddComponent<DevelopBindData>();
                }
                db.Stage = stage;
                db.Node = null;
                PointerClickListener.Get(parent.gameObject).onClick = OnStageHandleCanActiveClick;
            }
        }

        private Transform ShowStageOrNodeCanActiveClick(Transform parent)
        {
            // Kept in m_canActiveUI so the activation handlers can destroy it.
            m_canActiveUI = resourceLoader.Instantiate("NodeCanActive", null);
            m_canActiveUI.transform.SetParent(parent, false);
            Transform findImage = m_canActiveUI.transform.Find("imgbg");
            
            // While learning, the guide finger points at the activate button.
            if (Singleton<DevelopDataManager>.Instance.IsLearning)
            {
                RectTransform finger=Singleton<GuideManager>.Instance.GetHelperFinger((Vector2)Tools.GetWorldUIToLocalUIPoint(Tiny.Utility.MonoSingleton<UIManager>.Instance.bottomCanvas, findImage.transform.position), FingerDir.norLeft);
                finger.SetParent(findImage, false);
                finger.rectTransform().anchoredPosition = new Vector2(0, 0);
            }

            return findImage;
        }

        private float ShowCondition(float yadd, Vector2 firstItemPos, List<int> counts, List<ItemConfig> UnlockItemConfigs)
        {
            int btnum = UnlockItemConfigs.Count;
            if (btnum > 0)
            {
                float titleHeight = 145;//条件标题高度
                // Half of the 145 title height goes above the reward row and half below, so the
                // block adds 145 to yadd in total.
                yadd += titleHeight/2;
                Vector2 conditionItemPos = firstItemPos - new Vector2(0, yadd);
                Transform NodeConditionPlcae = m_detaileUI.transform.Find("imgbg/imgGoods");
                Vector2 conditionItem = new Vector2(0, -94);
                float conditionItemWidth = 96;
                // Items are 96 wide and centred on x 0. Four items start at -144 (-144, -48, 48,
                // 144), three start at -96 (-96, 0, 96), and a single item stays at 0.
                int edge = btnum / 2;

                if (btnum > 1)
                {
                    if (btnum % 2 == 0)
                    {
                        conditionItem = new Vector2(conditionItem.x - conditionItemWidth * edge + conditionItemWidth / 2, conditionItem.y);
                    }
                    else
                    {
                        conditionItem = new Vector2(conditionItem.x - conditionItemWidth * edge, conditionItem.y);
                    }
                }
                NodeConditionPlcae.gameObject.SetActive(true);
                for (int i = 0; i < btnum; i++)
                {
                    ItemConfig item = UnlockItemConfigs[i];
                    GameObject go = resourceLoader.Instantiate("NodeConditionItemGoods", null);
                    go.transform.SetParent(NodeConditionPlcae, false);

                    go.transform.Find("imgIcon").GetComponent<Image>().sprite = resourceLoader.LoadSprite(item.Icon);
                    // counts is indexed in step with UnlockItemConfigs.
                    go.transform.Find("txtScale").GetComponent<Text>().text = "x" + counts[i].ToString();
                    Vector2 position = new Vector2(conditionItem.x + conditionItemWidth * i, conditionItem.y);
                    go.GetComponent<RectTransform>().anchoredPosition = position;
                }               
                NodeConditionPlcae.GetComponent<RectTransform>().anchoredPosition = conditionItemPos;
                yadd += titleHeight/2;
            }
            return yadd;
        }

        void OnClosedClick(GameObject go)
        {
            // Closes the view through the data manager and restores the main-city buttons.
            Singleton<DevelopDataManager>.Instance.CloseView();
            Singleton<SignalManager>.Instance.RestoreMainCityBtn.Dispatch();
        }
        void OnNodeActivingClick(GameObject go)
        {
            ShowNodeDetaile(go,0);
            
            AudioManager.Instance.StopEffectLoop();
            AudioManager.Instance.PlayEffect("ui_click");
        }
        void OnNodeActivedClick(GameObject go)
        {
            ShowNodeDetaile(go,0);
            
            AudioManager.Instance.StopEffectLoop();
            AudioManager.Instance.PlayEffect("ui_click");
        }
        void OnDetaileClosedClick(GameObject go)
        {
            // Clearing the flag lets the next click open a panel again.
            m_showDetail = false;
            resourceLoader.DestroyInstance(m_detaileUI);
        }
        void OnHandleCanActiveClick(GameObject go)
        {
            resourceLoader.DestroyInstance(m_canActiveUI);
            resourceLoader.DestroyInstance(m_detaileUI);

            DevelopBindData db = go.GetComponent<DevelopBindData>();
            // Sends the activation request, then marks the node active locally without waiting for
            // a reply.
            MonoEngine.MonoSingleton<Tiny.Battle.BattleModel>.Instance.ReqActiveDevelop(db.Node.PointConfig.TypeId);
            db.Node.SetActived();
            m_showDetail = false;//防止没有收到服务器返回的时候退出，造成无法刷新图标问题
            // Reopens the panel for the same node, now showing its activated text, with a glow
            // effect on top.
            ShowNodeDetaile(go,0);
            m_detaileUI.transform.Find("ItemSkewedGlowYellow").gameObject.SetActive(true);
            
            // Clears the develop red point straight after activation.
            Singleton<SignalManager>.Instance.UpdateDevelopRedPoint.Dispatch(false);
            HelperSignal.RefreshHelperSignal.Dispatch();//刷新讨伐图标
        }
        void OnStageCanActiveClick(GameObject go)
        {
            ShowNodeDetaile(go,1);
        }

        /// <summary>
        /// 阶段激活
        /// </summary>
        /// <param name="go"></param>
        void OnStageHandleCanActiveClick(GameObject go)
        {
            resourceLoader.DestroyInstance(m_canActiveUI);
            resourceLoader.DestroyInstance(m_detaileUI);
            DevelopBindData db = go.GetComponent<DevelopBindData>();
            MonoEngine.MonoSingleton<Tiny.Battle.BattleModel>.Instance.ReqActiveDevelopStage(db.Stage.StageConfig.TypeId);
            // The stage is marked active locally, so the reopened panel shows Desc3 and no rewards
            // or activate button.
            db.Stage.Actived = true;
            m_showDetail = false;//防止没有收到服务器返回的时候退出，造成无法刷新图标问题
            ShowNodeDetaile(go,1);
            m_detaileUI.transform.Find("ItemSparkleYellow").gameObject.SetActive(true);
            
            Singleton<SignalManager>.Instance.UpdateDevelopRedPoint.Dispatch(false);
            HelperSignal.RefreshHelperSignal.Dispatch();//刷新讨伐图标
        }

        /// <summary>
        /// 内部不同界面之间跳转，要在下面做响应处理
        /// </summary>
        void GoNav(GameObject go) {
            // Every navigation first closes this view, then opens the context configured for the
            // bound skip id.
            Singleton<DevelopDataManager>.Instance.CloseView();
            Singleton<SignalManager>.Instance.RestoreMainCityBtn.Dispatch();
            DevelopBindData db = go.GetComponent<DevelopBindData>();
            Tiny.Utility.MonoSingleton<GameManager>.Instance.OpenContextFromConfig(db.UnlockSkipId);
        }
        /// <summary>
        /// Node, stage and condition links all share GoNav; they differ only in where the bound
        /// skip id came from.
        /// </summary>
        void OnNodeUnlockNav(GameObject go) {
            GoNav(go);
        }
        void OnStageUnlockNav(GameObject go)
        {
            GoNav(go);
        }
        void OnConditionNav(GameObject go)
        {
            GoNav(go);
        }
#endregion
    }
}
