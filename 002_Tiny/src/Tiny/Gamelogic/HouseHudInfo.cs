/*
 * Wraps one instantiated house HUD object together with its key and its RunTimeData, caching the
 * child parts that the HUD code uses. The constructor takes a per-object copy of the "CD" material
 * and resets its _Area vector, and it caches the Icon image and the root RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using Object = UnityEngine.Object;

namespace Tiny.Gamelogic
{
    public class HouseHudInfo
    {
        public int key;
        public GameObject obj;
        public Image icon;   // 图标
        public RunTimeData runTimeData;   // 该房屋的数据
        public Material matCD;  // 着色器CD
        public RectTransform rectTr;  // 底部结构的rect

        public HouseHudInfo(int keyInfo, GameObject go, RunTimeData data)
        {
            this.key = keyInfo;
            this.obj = go;
            this.runTimeData = data;
            // Reading Renderer.material gives this renderer its own material instance, so the
            // _Area change below affects only this HUD and not other renderers that share the
            // asset.
            this.matCD = obj.transform.Find("CD").GetComponent<MeshRenderer>().material;
            obj.transform.Find("CD").GetComponent<MeshRenderer>().material = matCD;
            matCD.SetVector("_Area", new Vector4(-9999999, -9999999, 9999999, 9999999));
            this.icon = obj.transform.Find("Icon").GetComponent<Image>();
            this.rectTr = obj.GetComponent<RectTransform>();
        }
    }
}
