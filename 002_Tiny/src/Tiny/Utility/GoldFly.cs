/*
 * Plays a coin-fly effect. Fire spawns one copy of the asset for each child of PointRoot, tweens
 * it from the source to that child point in a random 0.25 to 1 second, then to the target in 0.5
 * seconds, and destroys it at the end. PointRoot is moved to the source first, so the waypoint
 * layout travels with the start point. One second after Fire, the target particle plays and the
 * callback runs, whether or not the tweens have finished.
 */
using DG.Tweening;
using Tiny.Asset;
using Tiny.Timers;
using UnityEngine;

namespace Tiny.Utility
{
    public class GoldFly : MonoBehaviour
    {
        public Transform pointRoot;
        public ParticleSystem particle;

        private void Awake()
        {
            pointRoot = transform.Find("PointRoot");
        }
        
        public void Fire(string sourceKey, Vector3 sourcePos, Vector3 targetPos,System.Action callBack = null)
        {
            pointRoot.transform.position = sourcePos;
            particle.transform.position = targetPos;

            for (int i = 0; i < pointRoot.childCount; i++)
            {
                var go = resourceLoader.Instantiate(sourceKey, transform.parent, false);
                go.transform.position = sourcePos;
                var seq = DOTween.Sequence();

                // A random time per coin staggers their arrival; the total flight runs from 0.75
                // to 1.5 seconds, so the one-second callback can run before some coins land.
                var ft = Random.Range(0.25f, 1f);
                
                seq.Append(go.transform.DOMove(pointRoot.GetChild(i).position, ft));
                seq.Append(go.transform.DOMove(targetPos, 0.5f));
                seq.OnComplete(() =>
                {
                    go.DestroySelf();
                });
                
                seq.Play();
            }

            vp_Timer.In(1f, () =>
            {
                particle.Play();
                callBack?.Invoke();
            });
        }

        /// <summary>
        /// Each GoldFly owns its own loader and releases it in OnDestroy.
        /// </summary>
        private ResourceLoader resourceLoader = new ResourceLoader();
        private void OnDestroy()
        {
            resourceLoader.Dispose();
        }

        private void OnDrawGizmos()
        {
            Gizmos.color = new Color(1,0,1,0.5f);
            // Draws each waypoint in the scene view so the fly path can be laid out in the editor.
            for (int i = 0; i < pointRoot.childCount; i++)
            {
                
                Gizmos.DrawSphere(pointRoot.GetChild(i).position, 0.1f);   
            }
        }
    }
}
