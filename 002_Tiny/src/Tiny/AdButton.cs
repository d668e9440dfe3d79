/*
 * A main-screen gift button for one ad slot: shown while the slot's offer can be watched, a tap
 * opens the slot's time-limit gift popup.
 */
using Tiny.Utility;
using UnityEngine;

namespace Tiny
{
    public class AdButton : MonoBehaviour
    {
        private AdData adData;

        public void CreateAdData(int typeId)
        {
            adData = MonoSingleton<AdManager>.Instance.CreateAdData(typeId);
            adData.dataChangeCallback += OnDataChangeCallback;
            PointerClickListener.Get(gameObject).onClick = OnClick;
            UpdateSelf();
        }

        private void OnDestroy()
        {
            if (adData != null)
            {
                adData.dataChangeCallback -= OnDataChangeCallback;
            }
        }

        private void OnClick(GameObject go)
        {
            MonoSingleton<AdManager>.Instance.ShowTimeLimitGiftPopupBox(adData.typeId);
        }

        private void OnDataChangeCallback(AdData data)
        {
            UpdateSelf();
        }

        private void UpdateSelf()
        {
            gameObject.SetActive(adData.curState == AdState.CanShow);
        }
    }
}
