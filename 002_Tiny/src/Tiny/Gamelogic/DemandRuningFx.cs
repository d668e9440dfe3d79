/*
 * Runs a two-phase UI effect: a cooldown ring whose material gets a fill value and a clip box,
 * then a moving effect driven by an Animator. The owner calls SetClip before Start so the box can
 * come from a scroll rect and the canvas scale, feeds progress to SetCd, and calls CdOver to
 * switch phases. Update then counts down and raises OnCdEnd.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 需求值上涨特效类
    /// </summary>
    public class DemandRuningFx : MonoBehaviour
    {
        //cd状态持续时间
        private float m_cdEndtime = 0.7f;
        //cd完成后移动特效存活时间
        private float m_fxDelayeDestroy = 0.8f;

        //裁剪区域剔除的偏移
        private Vector4 m_areaSpace = new Vector3();
        //cd动画根节点
        private Transform m_cdTrans;
        //cd动画材质
        private Material m_cd;
        //移动动画根节点
        private Transform m_fx;
        //cd是否末状态
        private bool m_cdEnd;
        //cd结束时候通知
        public Action OnCdEnd;
        //移动动画播放器
        private Animator m_amt;

        private RectTransform m_rectTrans;
        private RectTransform m_canvas;
        private float m_canvasScale;

        private Vector4 m_area;

        void Start()
        {
            m_cdTrans = transform.Find("fx/CD_01");
            // Renderer.material hands back a per-renderer instance, which is why OnDestroy
            // destroys it.
            m_cd = m_cdTrans.GetComponent<MeshRenderer>().material;
            m_fx = transform.Find("fx/fx_06_2");
            m_amt = transform.GetComponent<Animator>();

            //默认先关闭自动播放动画,否则会导致特效播放一次再跳转
            m_amt.enabled = false;

            //设置缩放
            transform.localScale = new Vector3(100, 100, 1);

            //计算裁剪区域
            if (null == m_rectTrans || null == m_canvas)
            {
                // This fixed box is used when SetClip was not called before Start.
                m_area.x = -10;
                m_area.y = -10;
                m_area.z = 10;
                m_area.w = 10;
            }
            else
            {
                m_canvasScale = m_canvas.localScale.x;
                // Example: width 200, areaSpace.x 20 and canvas scale 0.01 give x =
                // -(200-20)*0.5*0.01 = -0.9.
                m_area.x = -1 * (m_rectTrans.rect.width - m_areaSpace.x) * 0.5f * m_canvasScale;
                m_area.y = -1 * (m_rectTrans.rect.height - m_areaSpace.y) * 0.5f * m_canvasScale;
                m_area.z = (m_rectTrans.rect.width - m_areaSpace.z) * 0.5f * m_canvasScale;
                m_area.w = (m_rectTrans.rect.height - m_areaSpace.w) * 0.5f * m_canvasScale;
            }
            m_cd.SetVector("_Area", m_area);
        }

        void OnDestroy()
        {
            if (null != m_cd)
            {
                Destroy(m_cd);
                m_cd = null;
            }
        }

        void Update()
        {
            if (m_cdEnd)
            {
                m_fxDelayeDestroy -= Time.deltaTime;
                // Not latched: once the count reaches zero, OnCdEnd fires again on every later
                // frame while this component stays enabled.
                if (m_fxDelayeDestroy <= 0)
                {
                    OnCdEnd?.Invoke();
                }
            }
        }
        /// <summary>
        /// 设置裁剪区域
        /// </summary>
        public void SetClip(RectTransform svRectTrans, RectTransform topCanvas, Vector4 areaSpace)
        {
            m_rectTrans = svRectTrans;
            m_canvas = topCanvas;
            m_areaSpace = areaSpace;
        }

        /// <summary>
        /// 设置CD
        /// </summary>
        public void SetCd(float percent)
        {
            if (null == m_cd)
            {
                return;
            }
            float v = percent * (m_cdEndtime / 1);
            m_cd.SetFloat("_CD", v);
        }
        /// <summary>
        /// 清除CD
        /// </summary>
        public void CdOver()
        {
            m_cdEnd = true;
            if (m_cdTrans != null)
            {
                m_cdTrans.gameObject.SetActive(false);
                // The moving effect shows only if its position lies strictly inside the box from
                // Start; the Animator starts either way.
                if (m_fx.position.x > m_area.x && m_fx.position.x < m_area.z
                    && m_fx.position.y > m_area.y && m_fx.position.y < m_area.w)
                {
                    m_fx.gameObject.SetActive(true);
                }
                m_amt.enabled = true;
            }
        }

        /// <summary>
        /// 传的要播放的图标
        /// </summary>
        /// <param name="sp"></param>
        public void SetIcon(Sprite sp)
        {
            transform.Find("tex02").GetComponent<Image>().sprite = sp;
        }
    }
}
