// Stand-in for HighlightingSystem's Highlighter: keeps the constant-highlight state (on at once, or
// fading off over a time on the frame loop) and draws nothing. The plugin's enums are the
// project's own (002_Tiny/src/HighlightingSystem).
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        public bool constant { get; private set; }
        // 0 (off) .. 1 (fully on).
        public float constantIntensity { get; private set; }
        private float fadeOffSpeed;

        public void ConstantOnImmediate()
        {
            constant = true;
            constantIntensity = 1f;
        }

        public void ConstantOff(float time)
        {
            constant = false;
            if (time <= 0f)
                constantIntensity = 0f;
            else
                fadeOffSpeed = 1f / time;
        }

        void Update()
        {
            if (!constant && constantIntensity > 0f)
                constantIntensity = Mathf.Max(0f, constantIntensity - Time.deltaTime * fadeOffSpeed);
        }
    }
}
