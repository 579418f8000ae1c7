using System.Timers;

namespace DMS.Common
{
    public abstract class BaseTimer
    {
        protected System.Timers.Timer tm = new System.Timers.Timer();
        protected ILogger logger = null;
        public ILogger Logger
        {
            set { logger = value; }
        }
        public BaseTimer(int interval)
        {
            tm.Elapsed += new ElapsedEventHandler(BaseTimer_Elapsed);
            // One-shot timer that the handler restarts after OnTimer returns, so runs never
            // overlap and the gap is measured from the end of each run.
            tm.AutoReset = false;
            // The interval is given in seconds; for example 30 becomes 30000 milliseconds.
            tm.Interval = interval*1000;
        }

        public virtual void Start()
        {
            tm.Start();
        }

        public virtual void Stop()
        {
            tm.Stop();
        }

        private void BaseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // If OnTimer throws, tm.Start is skipped and the timer stops for good.
            OnTimer();
            tm.Start();
        }

        protected abstract void OnTimer();
    }
}
