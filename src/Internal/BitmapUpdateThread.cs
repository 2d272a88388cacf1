/*
 * Waits for either a stop signal or the new-data event, then refreshes a single Bitmap from the
 * shared BitmapBuffer and calls the screen-update delegate on this thread.
 */
using System.Threading;
using System.Drawing;

using MeltaRel.Common;

namespace MeltaRel.RemoteDisplay.Internal
{
    internal class BitmapUpdateThread : BitmapThread
    {
        private Bitmap                   m_CurrentBitmap;
        private ScreenUpdateDelegate     m_ScreenUpdateDelegate;
        private WaitHandle[]             m_WaitHandles;

        public BitmapUpdateThread( BitmapBuffer bitmapBuffer, EventWaitHandle newDataReceivedEvent, ScreenUpdateDelegate screenUpdateDelegate)
            : base( bitmapBuffer, newDataReceivedEvent )
        {
            m_CurrentBitmap = null;
            m_ScreenUpdateDelegate = screenUpdateDelegate;
            // The stop handle is listed first, and IsStopping is checked again after the wait, so
            // a stop that arrives together with data skips the refresh.
            m_WaitHandles = new WaitHandle[2] { StopSignalled, NewDataReceived };
        }

        /// <summary>
        /// Null until the first data event; after that the same Bitmap object is overwritten in
        /// place.
        /// </summary>
        public Bitmap CurrentBitmap
        {
            get { return m_CurrentBitmap; }
        }

        protected override void Run()
        {
            while( !IsStopping() )
            {
                WaitHandle.WaitAny( m_WaitHandles );

                if( !IsStopping() )
                {
                    // The first update creates the bitmap and later updates write into it, so its
                    // size is fixed by the first frame.
                    if( m_CurrentBitmap == null )
                    {
                        BitmapBuffer.GenerateBitmap( out m_CurrentBitmap );
                    }
                    else
                    {
                        BitmapBuffer.WriteToBitmap( m_CurrentBitmap );
                    }

                    m_ScreenUpdateDelegate();
                }
            }
        }
    }
}
