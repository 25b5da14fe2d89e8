namespace Trigger
{
    /// <summary>
    /// Cool-down timer on scaled game time: Trigger() is true once Cycle seconds have passed since
    /// the last RefreshTrigger(). Without AutoRefresh it stays true until the caller refreshes it;
    /// with AutoRefresh a true result restarts the count. With FirstTrigger it is ready before its
    /// first refresh; otherwise the first look at it starts the count.
    /// </summary>
    [System.Serializable]
    public class Time
    {
        public float Cycle = 1;
        public bool AutoRefresh;
        public bool FirstTrigger;

        private bool started;
        private float startTime;

        public bool Trigger()
        {
            bool ready = IsReady();
            if (ready && AutoRefresh)
            {
                RefreshTrigger();
            }
            return ready;
        }

        public void RefreshTrigger()
        {
            started = true;
            startTime = UnityEngine.Time.time;
        }

        /// <summary>
        /// The share of Cycle that has passed since the last refresh: 0 right after it, 1 once ready.
        /// </summary>
        public float GetPercentLessTime()
        {
            if (IsReady())
            {
                return 1;
            }
            return UnityEngine.Mathf.Clamp01((UnityEngine.Time.time - startTime) / Cycle);
        }

        private bool IsReady()
        {
            if (!started)
            {
                if (FirstTrigger)
                {
                    return true;
                }
                RefreshTrigger();
            }
            return UnityEngine.Time.time - startTime >= Cycle;
        }
    }
}
