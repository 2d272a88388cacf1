/*
 * Receives screen frames from a connection and passes them on to observers. A receive thread and
 * an update thread share a bitmap buffer and an auto-reset event. The buffer reports missed
 * frames, and the update thread reports new screens; each becomes an observer notification with
 * newScreen false or true. Start requires a live connection: it initializes the buffer, then
 * starts the update thread before the receive thread. Stop halts them in the reverse order.
 */
using System.Collections.Generic;
using MeltaRel.Common;
using System.Drawing;
using MeltaRel.RemoteDisplay.Internal;
using System.Threading;
using MeltaRel.Common.Exceptions;

namespace MeltaRel.RemoteDisplay
{
    /// <summary>
    /// Receive a continuous stream of screen updates
    /// </summary>
    public class ScreenReceiver
    {
        BitmapBuffer m_BitmapBuffer;
        BitmapReceiveThread m_ReceiveThread;
        BitmapUpdateThread m_UpdateThread;
        Connection m_Connection;
        EventWaitHandle m_NewBitmapDataReceivedEvent;
        Dictionary<IScreenObserver, int> m_Observers; // int = don't care value

        public ScreenReceiver(Connection connection)
        {
            m_Connection = connection;

            m_Observers = new Dictionary<IScreenObserver, int>();

            m_BitmapBuffer = new BitmapBuffer(new OnMissedFramesDelegate(OnMissedFrames));
            // Auto-reset, so each signal releases a single waiting thread and then resets itself.
            m_NewBitmapDataReceivedEvent = new EventWaitHandle(false, EventResetMode.AutoReset); ;
                
            m_UpdateThread = new BitmapUpdateThread(m_BitmapBuffer, m_NewBitmapDataReceivedEvent,
                                                        new ScreenUpdateDelegate(OnScreenUpdate));
            m_ReceiveThread = new BitmapReceiveThread(m_BitmapBuffer, m_NewBitmapDataReceivedEvent);
        }

        public Bitmap CurrentScreen
        {
            get { return m_UpdateThread.CurrentBitmap; }
        }

        public uint NumberOfSkippedFrames
        {
            get { return m_BitmapBuffer.NumberOfSkippedFrames; }
        }

        public void Start()
        {
            // Without a connection, nothing starts and Start throws.
            if (m_Connection.IsConnected())
            {
                m_BitmapBuffer.Initialize(m_Connection);

                m_UpdateThread.Start();
                m_ReceiveThread.Start();
            }
            else
            {
                throw new RuntimeError("Not connected.");
            }
        }

        public void Stop()
        {
            // Each thread is given up to 5000 ms to stop. The receive thread is stopped first.
            if (m_ReceiveThread.IsRunning())
            {
                m_ReceiveThread.Stop();
                m_ReceiveThread.WaitForStopped(5000);
            }

            if (m_UpdateThread.IsRunning())
            {
                m_UpdateThread.Stop();
                m_UpdateThread.WaitForStopped(5000);
            }
        }

        public void Attach(IScreenObserver observer)
        {
            lock (m_Observers)
            {
                // Dictionary.Add throws if the same observer is attached twice.
                m_Observers.Add(observer, /* don't care */ 0);
            }
        }

        public void Detach(IScreenObserver observer)
        {
            lock (m_Observers)
            {
                // Detaching an observer that is not attached does nothing.
                m_Observers.Remove(observer);
            }
        }

        void OnMissedFrames(uint nrOfMissedFrames)
        {
            // The count itself is not forwarded. Observers read NumberOfSkippedFrames from the
            // receiver instead.
            Notify(false);
        }

        void OnScreenUpdate()
        {
            Notify(true);
        }

        void Notify(bool newScreen)
        {
            // Observers are called on whichever thread raised the update or the missed frame, from
            // a copy of the set, so they may attach or detach meanwhile.
            List<IScreenObserver> observers;
            lock (m_Observers)
            {
                observers = new List<IScreenObserver>(m_Observers.Keys);
            }
            foreach (var observer in observers)
            {
                observer.Notify(this, newScreen);
            }
        }

        ~ScreenReceiver()
        {
            // Stops both threads when the receiver is finalized.
            Stop();
        }
    }
}
