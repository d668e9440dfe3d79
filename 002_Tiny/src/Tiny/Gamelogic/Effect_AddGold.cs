/*
 * Animates a floating gold-gain label that curves toward the gold counter while shrinking and
 * fading, then destroys itself. Awake fixes the default start and end positions, the Play
 * overloads set the count and may replace those positions, and PlayAnim builds one DOTween
 * sequence. OnDestroy kills that sequence if the object is removed early. The gold lock signal is
 * dispatched with true when the animation starts, and with false in the same callback that
 * destroys the object.
 */
using System;
using DG.Tweening;
using Tiny;
using Tiny.Asset;
using UnityEngine;
using UnityEngine.UI;
namespace Tiny.Gamelogic
{
    public class Effect_AddGold : MonoBehaviour
    {
        public GameObject content;
        public Text countText;

        /// <summary>
        /// Both positions are in the local space of content's parent, the space that localPosition
        /// and DOLocalPath use.
        /// </summary>
        private Vector3 startLocalPos;
        private Vector3 endLocalPos;

        private long curCount;

        Sequence mySequence;

        void Awake()
        {
            content = transform.Find("Content").gameObject;
            countText = transform.Find("Content/Count").GetComponent<Text>();
            startLocalPos = content.transform.localPosition;
            // This fallback end, 200 units above the prefab's content position, is kept only when
            // no active UIGold object is found below.
            endLocalPos = new Vector2(startLocalPos.x, startLocalPos.y + 200);

            //寻找目标位置
            var ts = GameObject.FindGameObjectsWithTag("UIGold");
            // Only the first active match is used; inactive gold counters are skipped.
            for (int i = 0; i < ts.Length; i++)
            {
                if (ts[i].activeSelf)
                {
                    endLocalPos = Tools.UIWorldToLocalPoint(content.transform.parent, ts[i].transform.position);
                    break;
                }
            }
        }

        private void OnDestroy()
        {
            // Killing the sequence stops its tweens and its destroy-and-unlock callback from
            // running after this object is gone.
            mySequence?.Kill();
        }

        public void Play(long count)
        {
            curCount = count;
            PlayAnim();
        }
        /// <summary>
        /// Replaces the start but keeps the end chosen in Awake.
        /// </summary>
        public void Play(long count, Vector3 startWorldPos)
        {
            curCount = count;
            startLocalPos = Tools.UIWorldToLocalPoint(content.transform.parent, startWorldPos);
            PlayAnim();
        }
        public void Play(long count, Vector3 startWorldPos, Vector3 endWorldPos)
        {
            curCount = count;
            startLocalPos = Tools.UIWorldToLocalPoint(content.transform.parent, startWorldPos);
            endLocalPos = Tools.UIWorldToLocalPoint(content.transform.parent, endWorldPos);
            PlayAnim();
        }


        public void PlayAnim()
        {
            Singleton<SignalManager>.Instance.lockUpdateGold.Dispatch(true);
            countText.text = Tools.MoneyChange(curCount);
            content.transform.localPosition = startLocalPos;
            // The label starts at 1.4x scale and shrinks to 0.8x in t1.
            content.transform.localScale = Vector3.one*1.4f;//设置缩放

            Vector3 start = startLocalPos;
            Vector3 end = endLocalPos;

            //x正负随机
            int symbol = UnityEngine.Random.Range(0,2);
            int x = 0;
            int y = UnityEngine.Random.Range(-200, -400);
            if (symbol == 0)
            {
                x = UnityEngine.Random.Range(-300, -600);
            }
            else
            {
                x = UnityEngine.Random.Range(150, 400);
            }

            Vector3 center = start +new Vector3(x, y);

            int segment = 10;
            // Samples t = 0.1, 0.2 … 1.0. t = 0 is left out because content already sits at the
            // start, and the last sample equals end exactly. For example, i = 4 gives t = 0.5 and
            // the point 0.25·start + 0.5·center + 0.25·end.
            Vector3[] path = new Vector3[segment];
            for (int i = 0; i < segment; i++)
            {
                float t = (float)(i + 1) / segment;
                path[i] = GetBezierPoint(t, start, center, end);
            }

            var t1 = content.transform.DOScale(Vector3.one * 0.8f, 0.7f).SetEase(Ease.OutExpo);
            // PathType.Linear joins the ten samples with straight segments, so the curve is only
            // as smooth as the sample count allows.
            var t2 = content.transform.DOLocalPath(path, 1.5f, PathType.Linear, PathMode.Ignore, segment).SetEase(Ease.OutExpo);
            var t3 = content.GetComponent<CanvasGroup>().DOFade(0, 0.7f);

            // Timeline: the scale runs 0–0.7s, the path is inserted at 0 and runs 0–1.5s, and the
            // fade is inserted at 0.8s and ends at 1.5s. The callback is appended after the last
            // tween, at 1.5s.
            mySequence = DOTween.Sequence();
            mySequence.Append(t1);
            mySequence.Insert(0.8f, t3);
            mySequence.Insert(0, t2);

            mySequence.AppendCallback(() =>
            {
                Destroy(gameObject);
                Singleton<SignalManager>.Instance.lockUpdateGold.Dispatch(false);
            });
        }

        /// <summary>
        /// Quadratic Bezier: t = 0 returns start and t = 1 returns end. The center point bends the
        /// curve toward itself without being reached.
        /// </summary>
        public static Vector3 GetBezierPoint(float t, Vector3 start, Vector3 center, Vector3 end)
        {
            return (1 - t) * (1 - t) * start + 2 * t * (1 - t) * center + t * t * end;
        }
    }
}
