using System;
using MeltaRel.Common;
using System.Threading;

namespace MeltaRel.RemoteDisplay.Internal
{
    /// <summary>
    /// Background loop that drains the shared key queue and hands each key, in order, to the send
    /// method.
    /// </summary>
    public class KeyTransmitterThread:StoppableThread
    {
        private IKeySendMethod m_KeySendMethod;
        private EventQueue<KeyId> m_keyQueue;

        /// <summary>
        /// Constructor
        /// </summary>
        public KeyTransmitterThread(IKeySendMethod keySendMethod, EventQueue<KeyId> keyQueue)
        {
            m_KeySendMethod = keySendMethod;
            m_keyQueue = keyQueue;
        }

        protected override void Run()
        {
            while (!base.IsStopping())
            {
                try
                {
                    // Wait for stop or new key to send
                    WaitHandle[] waitEvents =
                    {
                        m_keyQueue.newDataEventHandle,
                        m_IsStopping
                    };

                    // Blocks until either the queue signals new data or the stop handle is set.
                    // Index 0 means new data, because the queue's handle comes first in the array.
                    int eventIndex = WaitHandle.WaitAny(waitEvents);

                    // Execute new key events, if any
                    if (eventIndex == 0)
                    {
                        // Get the number of key events
                        int keyEventCount = 0;

                        // Takes a snapshot of the count so this pass handles only the keys present
                        // now. Keys queued after this point are picked up on a later signal, which
                        // assumes the queue's event stays signalled or is raised again for them.
                        lock (m_keyQueue)
                        {
                            keyEventCount = m_keyQueue.Count;
                        }

                        // Execute key events
                        while (keyEventCount > 0)
                        {
                            KeyId keyId = KeyId.VK_SOFT1;

                            // Dequeue a new key event
                            lock (m_keyQueue)
                            {
                                // The lock is held only for the dequeue. Sending happens outside
                                // the lock, so producers are not blocked while a command goes out.
                                keyId = m_keyQueue.Dequeue();
                            }

                            keyEventCount--;
                            try
                            {
                                m_KeySendMethod.Send(keyId);
                            }
                            catch (Exception)
                            {
                                // A key that fails to go out is lost; the keys counted after it
                                // are still sent in this pass.
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
