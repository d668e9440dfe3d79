/*
 * Animates a gold-loss label that rises, grows and fades, then destroys itself. Awake finds the
 * content and count text and sets a default end 80 units above the start. The Play overloads set
 * the count and may set new positions before PlayAnim builds the DOTween sequence, which OnDestroy
 * kills if the object is removed first.
 */
using DG.Tweening;
using Tiny;
using Tiny.Asset;
using UnityEngine;
using UnityEngine.UI;
namespace Tiny.Gamelogic
{
    public class Effect_SubGold : MonoBehaviour
    {
        public GameObject content;
        public Text countText;

        private Vector3 startLocalPos;
        private Vector3 endLocalPos;

        private long curCount;

        Sequence mySequence;

        void Awake() {
            content = transform.Find("Content").gameObject;
            countText = transform.Find("Content/Count").GetComponent<Text>();
            startLocalPos = content.transform.localPosition;
            // Default end: a rise of 80 local units above the prefab's content position.
            endLocalPos = new Vector2(startLocalPos.x, startLocalPos.y + 80);
        }

        private void OnDestroy() {
            mySequence?.Kill();
        }

        public void Play(long count) {
            curCount = count;
            PlayAnim();
        }
        public void Play(long count, Vector3 startWorldPos) {
            curCount = count;
            startLocalPos = Tools.UIWorldToLocalPoint(content.transform.parent, startWorldPos);
            // The end follows the new start, so with this overload the label rises 80 units from
            // wherever it begins.
            endLocalPos = new Vector2(startLocalPos.x, startLocalPos.y + 80);
            PlayAnim();
        }
        public void Play(long count, Vector3 startWorldPos, Vector3 endWorldPos) {
            curCount = count;
            startLocalPos = Tools.UIWorldToLocalPoint(content.transform.parent, startWorldPos);
            endLocalPos = Tools.UIWorldToLocalPoint(content.transform.parent, endWorldPos);
            PlayAnim();
        }


        public void PlayAnim()
        {
            countText.text = Tools.MoneyChange(curCount);
            content.transform.localPosition = startLocalPos;

            CanvasGroup cg = content.GetComponent<CanvasGroup>();

            var t1 = content.transform.DOLocalMove( endLocalPos, 0.8f);
            var t2 = cg.DOFade(0, 0.3f);
            var t3 = content.transform.DOScale(1.2f, 0.6f);

            // Timeline: the move runs 0–0.8s, the scale to 1.2 runs 0–0.6s, and the fade is
            // inserted at 0.8s and ends at 1.1s. The destroy callback therefore runs at 1.1s,
            // after the fade.
            mySequence = DOTween.Sequence();
            mySequence.Append(t1);
            mySequence.Insert(0.8f, t2);
            mySequence.Insert(0, t3);

            mySequence.AppendCallback(() =>
            {
                Destroy(gameObject);
            });

        }
    }
}
