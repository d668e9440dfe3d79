/*
 * Creates an effect instance by asset name, parents it to the given transform, and places it at a
 * world or local position. It then starts a coroutine on the app controller that destroys the
 * instance after a delay. One loader instance does both the creating and the destroying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Tiny;
using DG.Tweening;
using Tiny.Asset;
using Tiny.Utility;

public class ParticleManager : Tiny.Utility.Singleton<ParticleManager> {
    ResourceLoader loader = new ResourceLoader();

    public void ShowParticle(string str, Transform tran, Vector3 vtr, float desTime = 1f, bool worldPos = true) {
        // Parenting happens before positioning, so a local position is measured from the new
        // parent.
        var go = loader.Instantiate(str).transform;
        go.SetParent(tran);
        go.gameObject.SetActive(true);
        if (worldPos) {
            go.position = vtr;
        }
        else {
            go.localPosition = vtr;
        }

        AppController.Instance.StartCoroutine(RecoveryParticle(go, desTime));
    }

    public void ShowParticleUI(string str, Transform tran, Vector3 vtr, float desTime = 1f) {
        var go = loader.Instantiate(str).transform;
        go.SetParent(tran);
        go.gameObject.SetActive(true);
        go.localPosition = vtr;
        // Scales by 250 on every axis, so a one-unit effect spans 250 units in the parent's space.
        go.localScale = Vector3.one * 250;

        go.gameObject.layer = LayerMask.NameToLayer("UIPopupBox");

        AppController.Instance.StartCoroutine(RecoveryParticle(go, desTime));
    }

    IEnumerator RecoveryParticle(Transform tran, float desTime) {
        // WaitForSeconds counts scaled game time, so pausing time also delays the removal.
        yield return new WaitForSeconds(desTime);
        loader.DestroyInstance(tran.gameObject);
    }
}
