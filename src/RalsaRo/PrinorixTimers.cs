using System.Timers;

namespace PrinorixTimers
{
    /// <summary>
    /// A one-shot timer that can be re-armed: every attach restarts the wait, so a burst of edits
    /// fires the handler once, after the last of them.
    /// </summary>
    public class Timeout
    {
        private readonly Timer _timer = new Timer { AutoReset = false };
        private ElapsedEventHandler _handler;

        public void attach(ElapsedEventHandler handler, float seconds)
        {
            lock (_timer)
            {
                _timer.Stop();
                if (_handler != null)
                    _timer.Elapsed -= _handler;
                _handler = handler;
                _timer.Elapsed += _handler;
                _timer.Interval = seconds * 1000.0;
                _timer.Start();
            }
        }

        public void detach()
        {
            lock (_timer)
            {
                _timer.Stop();
                if (_handler != null)
                    _timer.Elapsed -= _handler;
                _handler = null;
            }
        }
    }
}
