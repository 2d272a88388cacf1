// Stand-in for the maker's MeltaRel.Common library: a background thread that runs Run() until it
// is asked to stop.
using System.Threading;

namespace MeltaRel.Common
{
    public abstract class StoppableThread
    {
        /// <summary>
        /// Set by Stop, reset by Start. Run loops wait on it beside their own handles.
        /// </summary>
        protected EventWaitHandle m_IsStopping = new ManualResetEvent(false);
        private Thread m_Thread;

        protected WaitHandle StopSignalled
        {
            get { return m_IsStopping; }
        }

        public void Start()
        {
            m_IsStopping.Reset();
            m_Thread = new Thread(Run);
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        public void Stop()
        {
            m_IsStopping.Set();
        }

        public bool IsRunning()
        {
            return m_Thread != null && m_Thread.IsAlive;
        }

        public bool IsStopping()
        {
            return m_IsStopping.WaitOne(0);
        }

        public bool WaitForStopped(int ms)
        {
            return m_Thread == null || m_Thread.Join(ms);
        }

        protected abstract void Run();
    }
}
