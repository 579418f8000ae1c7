/*
 * Runs a subclass's OnTimer over and over, one run at a time. The timer fires once, the handler
 * runs OnTimer, and only when that run finishes is the timer started again, so each interval
 * counts from the end of the previous run. Start, Stop and the handler share one lock, which keeps
 * a restart from undoing a Stop.
 */
using System.Timers;

namespace DMS.Common
{
    public abstract class BaseTimer
    {
        protected System.Timers.Timer tm = new System.Timers.Timer();
        protected ILogger logger = null;
        private readonly object stopLock = new object();
        private bool stopped = false;
        public ILogger Logger
        {
            set { logger = value; }
        }
        public BaseTimer(int interval)
        {
            tm.Elapsed += new ElapsedEventHandler(BaseTimer_Elapsed);
            // With AutoReset off each Elapsed fires only once, and the handler restarts the timer,
            // so runs of OnTimer never overlap.
            tm.AutoReset = false;
            // The interval is given in seconds; for example, 30 becomes 30000 ms.
            tm.Interval = interval*1000;
        }

        public virtual void Start()
        {
            lock (stopLock)
            {
                // The flag is cleared before starting so that the handler's restart check treats
                // the timer as live again.
                stopped = false;
                tm.Start();
            }
        }

        public virtual void Stop()
        {
            lock (stopLock)
            {
                stopped = true;
                tm.Stop();
            }
        }

        private void BaseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is restarted even if OnTimer throws, unless Stop was called meanwhile.
            try
            {
                OnTimer();
            }
            finally
            {
                lock (stopLock)
                {
                    if (!stopped)
                        tm.Start();
                }
            }
        }

        protected abstract void OnTimer();
    }
}
