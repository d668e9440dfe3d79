/*
 * MonoBehaviour base of contexts and views: Update calls UpdatePerSecond at most once a second of
 * game time.
 */
using UnityEngine;

namespace Tiny.UIFrame
{
    public class MonoBehaviourBase : MonoBehaviour
    {
        private float m_RefreshTimer;

        protected virtual void Update()
        {
            if (Time.time - m_RefreshTimer >= 1f)
            {
                m_RefreshTimer = Time.time;
                UpdatePerSecond();
            }
        }

        protected virtual void UpdatePerSecond()
        {
        }
    }
}
