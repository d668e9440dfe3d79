/*
 * MonoBehaviour base that keeps the first instance of T as Instance, destroys the GameObject of
 * any later one, and calls UpdatePerSecond at a settable interval. Update compares Time.time
 * against the last refresh time. Pausing stamps that time, and a paused tick returns without
 * updating it, so once unpaused the call fires on the first frame after the interval has passed.
 */
using UnityEngine;

namespace Tiny.Utility
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        #region 暂停

        private bool pause = false;
        public bool pauseTimer
        {
            get { return pause; }
            set
            {
                if (value == true)
                {
                    m_refreshTimer = Time.time;
                }
                pause = value;
            }
        }

        #endregion

        /// <summary>
		/// 单例实例
		/// </summary>
		public static T Instance { get; protected set; }

        protected virtual void Awake()
        {
            if (null == Instance)
            {
                Instance = (T)this;
            }
            else
            {
                // Destroys the whole GameObject, not just this component, so every other component
                // on a duplicate goes with it.
                Destroy(gameObject);
            }
        }


        #region update

        /// <summary>
        /// 设置刷新缓存率（单位秒，默认为1秒，相当于 1/1秒调用一次“UpdatePerSecond()”）
        /// </summary>
        private float m_refreshTime = 1.0f;
        public float updatePerSecondFrequency
        {
            get { return m_refreshTime; }
            set
            {
                m_refreshTime = value;
                // Negative intervals are clamped to 0, which makes UpdatePerSecond run every
                // unpaused frame.
                if (m_refreshTime < 0)
                {
                    m_refreshTime = 0;
                }
            }
        }

        protected virtual void Update()
        {
            if (Time.time - m_refreshTimer >= m_refreshTime)
            {
                if (pause == true)
                {
                    return;
                }

                UpdatePerSecond();

                m_refreshTimer = Time.time;
            }



        }

        /// <summary>
        /// 设置一个新的刷新频率（单位秒）
        /// </summary>
        /// <param name="frequency"></param>
        public virtual void SetUpdateFrequency(float frequency)
        {
            m_refreshTime = frequency;
            // Setting the timer one interval back makes the next Update fire at once. Unlike the
            // property, this setter does not clamp negative values.
            m_refreshTimer = Time.time - m_refreshTime;
        }

        // 按刷新频率定时调用。
        protected virtual void UpdatePerSecond()
        {

        }

        #endregion

        #region 每一秒调用

        float m_refreshTimer;

        /// <summary>
        /// 从当前时间重新开始计时
        /// </summary>
        public void ResetTimer()
        {
            m_refreshTimer = Time.time;
        }

        #endregion
    }
}
