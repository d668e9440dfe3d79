/*
 * Builds and owns the scene objects that hold UI. Init stores the layer name and, on first call,
 * creates a persistent root with a camera-driven bottom node and a screen-space overlay top node.
 * More nodes can be added later, each with its own camera and canvas pair. Every node is kept in
 * m_nodes so RemoveNode and Dispose can destroy them. Init should run first: Root and UILayerName
 * are only set there, and the public CreateNode relies on both.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Tiny.MVCS
{
    public class UIContextManager : Singleton<UIContextManager>
    {
        private List<UINode> m_nodes = new List<UINode>();

        public Transform Root
        {
            get;
            private set;
        }

        public UINode TopNode
        {
            get;
            private set;
        }

        public UINode BottomNode
        {
            get;
            private set;
        }

        public string UILayerName
        {
            get;
            private set;
        }

        public void Init(string uiLayerName)
        {
            UILayerName = uiLayerName;
            CreateNode();
        }

        /// <summary>
        /// SetParent with false keeps local values, and position and rotation are then set in world
        /// space. Both canvas copies render through the new camera. Sorting order 10 against 0
        /// draws the top canvas over the bottom one.
        /// </summary>
        private UINode CreateNode(string name, Vector3 pos, Quaternion rot, GameObject uiCam, GameObject can)
        {
            GameObject node = new GameObject(name);
            node.transform.SetParent(Root, false);
            node.transform.position = pos;
            node.transform.rotation = rot;

            GameObject cameraNode = GameObject.Instantiate(uiCam);
            cameraNode.name = UINode.UICameraName;
            cameraNode.transform.SetParent(node.transform, false);
            Camera camera = cameraNode.GetComponent<Camera>();

            GameObject canvasBottom = GameObject.Instantiate(can);
            canvasBottom.name = "BottomUICanvas";
            canvasBottom.transform.SetParent(node.transform, false);
            Canvas canvas_bottom = canvasBottom.GetComponent<Canvas>();
            canvas_bottom.worldCamera = camera;
            canvas_bottom.sortingOrder = 0;

            GameObject canvasTop = GameObject.Instantiate(can);
            canvasTop.name = "TopUICanvas";
            canvasTop.transform.SetParent(node.transform, false);
            Canvas canvas_Top = canvasTop.GetComponent<Canvas>();
            canvas_Top.worldCamera = camera;
            canvas_Top.sortingOrder = 10;


            // The layer name passed here is what UINode.Open later applies to every view it opens.
            return new UINode(UILayerName, node.transform, camera, canvasBottom.transform, canvasTop.transform);
        }

        /// <summary>
        /// Guarded by Root so repeated Init calls do not build a second hierarchy, though
        /// UILayerName is still overwritten.
        /// </summary>
        private void CreateNode()
        {
            if (Root == null)
            {
                GameObject root = new GameObject(UINode.UIRootName);
                Root = root.transform;
                // Keeps the UI root alive across scene loads.
                GameObject.DontDestroyOnLoad(Root);

                GameObject cam = Resources.Load<GameObject>(UINode.UICameraPrefabPath);
                GameObject can = Resources.Load<GameObject>(UINode.UICanvasPrefabPath);

                BottomNode = CreateNode(UINode.UINodeName, Vector3.zero, Quaternion.identity, cam, can);
                m_nodes.Add(BottomNode);

                GameObject Top = new GameObject(UINode.UITopUIName);
                Top.transform.SetParent(Root, false);
                Top.transform.position = Vector3.zero;
                Top.transform.rotation = Quaternion.identity;

                GameObject canvasTop = GameObject.Instantiate(can);
                canvasTop.name = "TopUICanvas";
                canvasTop.transform.SetParent(Top.transform, false);

                Canvas canvas_Top = canvasTop.GetComponent<Canvas>();
                // An overlay canvas draws straight to the screen without a camera, so TopNode gets
                // a null camera and no bottom canvas.
                canvas_Top.renderMode = RenderMode.ScreenSpaceOverlay;
                canvas_Top.sortingOrder = 0;

                TopNode = new UINode(UILayerName, Top.transform, null, null, canvasTop.transform);
                m_nodes.Add(TopNode);
            }
        }

        /// <summary>
        /// Prefabs are loaded from Resources on each call, then the node is registered for later
        /// cleanup.
        /// </summary>
        public UINode CreateNode(string name, Vector3 pos, Quaternion rot)
        {
            GameObject cam = Resources.Load<GameObject>(UINode.UICameraPrefabPath);
            GameObject can = Resources.Load<GameObject>(UINode.UICanvasPrefabPath);

            UINode node = CreateNode(name, pos, rot, cam, can);

            m_nodes.Add(node);
            return node;
        }

        /// <summary>
        /// Destroys the node's objects and then stops tracking it.
        /// </summary>
        public void RemoveNode(UINode node)
        {
            node.Destroy();
            m_nodes.Remove(node);
        }

        /// <summary>
        /// Destroys every tracked node, then the root with all remaining children.
        /// </summary>
        public void Dispose()
        {
            foreach(UINode node in m_nodes)
            {
                node.Destroy();
            }
            m_nodes.Clear();
            if (Root != null)
            {
                GameObject.Destroy(Root.gameObject);
            }
        }
    }
}
