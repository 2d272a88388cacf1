/*
 * Common base for the receive and update threads: both hold the same BitmapBuffer and the same
 * new-data event that links the receiver to the updater.
 */
using System.Threading;

using MeltaRel.Common;

namespace MeltaRel.RemoteDisplay.Internal
{
    internal abstract class BitmapThread : StoppableThread
    {
        /// <summary>
        /// The same BitmapBuffer instance is passed to both threads, one filling it and the other
        /// converting it into a Bitmap.
        /// </summary>
        private BitmapBuffer    m_BitmapBuffer;
        private EventWaitHandle m_NewDataReceivedEvent;

        public BitmapThread( BitmapBuffer bitmapBuffer, EventWaitHandle newDataReceivedEvent )
        {
            m_BitmapBuffer = bitmapBuffer;
            m_NewDataReceivedEvent = newDataReceivedEvent;
        }

        public BitmapBuffer BitmapBuffer
        {
            get { return m_BitmapBuffer; }
        }

        protected EventWaitHandle NewDataReceived
        {
            get { return m_NewDataReceivedEvent; }
        }
    }
}
