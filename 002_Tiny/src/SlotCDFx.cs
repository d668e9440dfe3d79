/*
 * Drives a cooldown overlay: the material on child fx/CD_01 gets a cooldown fraction through _CD
 * and a clip rectangle through _Area. When the cooldown ends, the overlay is hidden and the
 * Animator plays the ready effect. SetClip must run before Start, because Start reads the rect and
 * canvas only once. SetCd does nothing until Start has fetched the material. After CdOver, Update
 * counts down a delay and then raises OnCdEnd.
 */
using UnityEngine;
using DG.Tweening;
using Tiny;

/// <summary>
/// 武器攻击cd效果
/// </summary>
public class SlotCDFx : MonoBehaviour
{
    //cd 节点
    private Transform m_cdTrans;
    //cd材质
    private Material m_cd;
    //cd时间
    private float m_cdEndtime = 0.7f;
    //cd是否结束
    private bool m_cdEnd = false;
    //cd结束后到fx消失的间隔时间
    private float m_fxDelayeDestroy = 0.8f;
    //fx动画
    private Animator m_amt;
    //fx上一级响应结束的接口
    public System.Action OnCdEnd;
    //父节点
    private RectTransform m_rectTrans;
    //上层canvas
    private RectTransform m_canvas;
    //屏幕缩放比例
    private float m_canvasScale;
    //遮罩区域
    private Vector4 m_area;
    //边缘间隔
    private Vector4 m_areaSpace = Vector3.zero;

    // Start is called before the first frame update
    void Start()
    {
        m_cdTrans = transform.Find("fx/CD_01");
        m_cd = m_cdTrans.GetComponent<MeshRenderer>().material;
        m_amt = transform.GetComponent<Animator>();
        m_amt.enabled = false;

        transform.localScale = new Vector3(100, 100, 1);
        // Without SetClip data, the rectangle defaults to ±10 on both axes. Otherwise each edge is
        // half the rect size minus that edge's margin, times the canvas x scale. For example,
        // width 200, margin 20 and scale 0.5 give x = -45.
        if (m_rectTrans == null || m_canvas == null)
        {
            m_area.x = -10;
            m_area.y = -10;
            m_area.z = 10;
            m_area.w = 10;
        }
        else
        {
            m_canvasScale = m_canvas.localScale.x;
            m_area.x = -(m_rectTrans.rect.width - m_areaSpace.x) * 0.5f * m_canvasScale;
            m_area.y = -(m_rectTrans.rect.height - m_areaSpace.y) * 0.5f * m_canvasScale;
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

    // Update is called once per frame
    void Update()
    {
        if (m_cdEnd)
        {
            m_fxDelayeDestroy -= Time.deltaTime;
            // OnCdEnd fires once the 0.8 s delay after CdOver has run out.
            if (m_fxDelayeDestroy <= 0)
            {
                OnCdEnd?.Invoke();
            }
        }
    }

    /// <summary>
    /// 设置遮罩信息
    /// </summary>
    /// <param name="svRectTrans"></param>
    /// <param name="topCanvas"></param>
    /// <param name="areaSpace"></param>
    public void SetClip(RectTransform svRectTrans, RectTransform topCanvas, Vector4 areaSpace)
    {
        m_rectTrans = svRectTrans;
        m_canvas = topCanvas;
        m_areaSpace = areaSpace;
    }
    /// <summary>
    /// 设置cd数显
    /// </summary>
    /// <param name="percent"></param>
    public void SetCd(float percent)
    {
        if (m_cd == null)
        {
            return;
        }
        // A percent of 1 gives 0.7 and a percent of 0.5 gives 0.35 on _CD.
        float cd = percent * (m_cdEndtime / 1);
        m_cd.SetFloat("_CD", cd);
    }
    /// <summary>
    /// cd结束，调动显示触发动画
    /// </summary>
    public void CdOver()
    {
        m_cdEnd = true;
        m_cdTrans.gameObject.SetActive(false);
        m_amt.enabled = true;
    }
}
