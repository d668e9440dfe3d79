/*
 * Switches on the Xiao_fx_2 child under the object tagged FXCamera. Two seconds after this
 * component is enabled, it switches that child off, destroys its own object and invokes
 * playEndAction.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class Effect_Vitality : MonoBehaviour
    {
        public Action playEndAction = null;


        private Sequence mySequence;

        private GameObject fx;
        void Awake()
        {
            var go = GameObject.FindGameObjectWithTag("FXCamera");
            fx = go.transform.Find("Xiao_fx_2").gameObject;
            fx.SetActive(true);
        }
        private void OnDestroy()
        {
            mySequence?.Kill();
        }

        private void OnEnable()
        {
            // Unity calls Awake and then OnEnable inside AddComponent, so the timer starts there.
            // playEndAction is read only when the callback fires, which leaves callers two seconds
            // to assign it.
            mySequence = DOTween.Sequence();
            mySequence.AppendInterval(2);
            mySequence.AppendCallback(() =>
            {
                fx.SetActive(false);
                Destroy(gameObject);
                playEndAction?.Invoke();
            });
        }
    }
}
