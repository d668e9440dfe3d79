/*
 * Pulses a transform's scale endlessly between minScale and maxScale with a looping yoyo DOTween
 * tween. The tween is restarted from minScale whenever it is missing, paused or no longer active,
 * and the transform's tweens are killed on destroy.
 */
using DG.Tweening;
using UnityEngine;

namespace Tiny.UIFrame{
    public class UIScale : MonoBehaviour{
        public float minScale = 0.7f;
        public float maxScale = 1f;
        public float time = 0.25f;

        private Tweener tweener;

        private void Update(){
            if (tweener != null){
                if (!tweener.IsPlaying() || !tweener.IsActive()){
                    transform.localScale = Vector3.one * minScale;
                    // With the defaults the scale swings from 0.7 to 1 and back every 0.5 s; the
                    // fields are read only when a tween starts.
                    tweener = transform.DOScale(Vector3.one * maxScale, time).SetLoops(-1, LoopType.Yoyo);
                }
            }
            else{
                transform.localScale = Vector3.one * minScale;
                tweener = transform.DOScale(Vector3.one * maxScale, time).SetLoops(-1, LoopType.Yoyo);
            }
        }

        private void OnDestroy(){
            transform.DOKill();
        }
    }
}
