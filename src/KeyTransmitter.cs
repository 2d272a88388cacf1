/*
 * Queues key presses from the GUI and hands them to a background thread that delivers them through
 * an IKeySendMethod. SendKey only enqueues, so keys reach the device once Start has run the
 * thread.
 */
using MeltaRel.RemoteDisplay.Internal;

namespace MeltaRel.RemoteDisplay
{
    public class KeyTransmitter
    {
        private IKeySendMethod              m_KeySendMethod;
        private EventQueue<KeyId> m_keyQueue;
        private KeyTransmitterThread        m_transmitterThread;

        public KeyTransmitter(IKeySendMethod keySendMethod)
        {
            m_KeySendMethod = keySendMethod;
            m_keyQueue = new EventQueue<KeyId>();

            // The thread is created with the send method and queue but not started here.
            m_transmitterThread = new KeyTransmitterThread(m_KeySendMethod, m_keyQueue);
        }

        public void SendKey(KeyId keyId)
        {
            // The queue is locked around each Enqueue so concurrent callers add keys one at a
            // time.
            lock (m_keyQueue)
            {
                m_keyQueue.Enqueue(keyId);
            }
        }

        public void Start()
        {
            m_transmitterThread.Start();
        }

        public void Stop()
        {
            // Stop does nothing if the thread is not running; otherwise it signals the thread and
            // waits up to 5000 for it to end.
            if (m_transmitterThread.IsRunning())
            {
                m_transmitterThread.Stop();
                m_transmitterThread.WaitForStopped(5000);
            }
        }
    }
}
