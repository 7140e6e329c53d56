using System;
using UnityEngine;

namespace BrataRen.MergeDragons
{
    /// <summary>
    /// Counts the frames the engine runs; FramePerSecond is the rate over the last whole second.
    /// </summary>
    public class FPSCounterMB : MonoBehaviour
    {
        public string FramePerSecond = string.Empty;

        int m_frames;
        float m_elapsed;

        void Update()
        {
            m_frames++;
            m_elapsed += Time.unscaledDeltaTime;
            if (m_elapsed >= 1f)
            {
                FramePerSecond = ((int)Math.Round(m_frames / m_elapsed)).ToString();
                m_frames = 0;
                m_elapsed = 0f;
            }
        }
    }
}
