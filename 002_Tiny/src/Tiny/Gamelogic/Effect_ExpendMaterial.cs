using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace Tiny.Gamelogic
{
    /// <summary>
    /// Floating cost of a service (prefab CostFloatFx): the material icon and amount rise and fade,
    /// then callback hands the effect back to its pool.
    /// </summary>
    public class Effect_ExpendMaterial : MonoBehaviour
    {
        public Action callback;
        public Image icon;
        public Text valText;

        private CanvasGroup canvasGroup;
        private Sequence mySequence;

        void Awake()
        {
            icon = transform.Find("Icon").GetComponent<Image>();
            valText = transform.Find("Val").GetComponent<Text>();
            canvasGroup = GetComponent<CanvasGroup>();
        }

        private void OnDestroy()
        {
            mySequence?.Kill();
        }

        public void FxStart()
        {
            mySequence?.Kill();
            Vector3 startLocalPos = transform.localPosition;
            canvasGroup.alpha = 1;

            mySequence = DOTween.Sequence();
            mySequence.Append(transform.DOLocalMove(new Vector3(startLocalPos.x, startLocalPos.y + 80, startLocalPos.z), 0.8f));
            mySequence.Insert(0.5f, canvasGroup.DOFade(0, 0.3f));
            mySequence.AppendCallback(() =>
            {
                callback?.Invoke();
            });
        }
    }
}
