/*
 * Shows a click marker at each left mouse press. The effect child is moved to the pointer's
 * position in its parent's UI space, then switched on for 1.1 seconds until a DOTween timer hides
 * it again.
 */
using DG.Tweening;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;


namespace Tiny.Gamelogic
{
    public class Effect_Click : MonoBehaviour
    {
        public GameObject effect;

        private Sequence mySequence;
        void Start()
        {
           
        }
        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A new press kills the previous timer without completing it, so its hide callback
                // does not run. The marker is then hidden so it can be switched on again at the
                // new spot.
                if (mySequence != null)
                {
                    mySequence.Kill(false);
                    effect.SetActive(false);
                }
            
                Vector2 pos;
                // The conversion passes the UI camera, so the screen point is mapped through the
                // same camera that renders the UI.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(effect.transform.parent as RectTransform, Input.mousePosition, MonoSingleton<UIManager>.Instance.uiCamera, out pos);
                effect.transform.localPosition = pos;

                //设置层级，始终在最上层
                this.transform.SetAsLastSibling();

                effect.SetActive(true);
                mySequence = DOTween.Sequence();
                mySequence.AppendInterval(1.1f);
                mySequence.AppendCallback(() =>
                {
                    effect.SetActive(false);
                });
            }
        }
    }
}
