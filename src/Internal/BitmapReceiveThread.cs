/*
 * Receives screen updates in a loop on its own thread. Each successful ReceiveBitmapData call on
 * the shared BitmapBuffer sets the new-data event that the update thread waits on.
 */
using System;
using System.Threading;

using MeltaRel.Common;

namespace MeltaRel.RemoteDisplay.Internal
{
    internal class BitmapReceiveThread : BitmapThread
    {
        public BitmapReceiveThread( BitmapBuffer bitmapBuffer, EventWaitHandle newDataReceivedEvent )
            : base( bitmapBuffer, newDataReceivedEvent )
        {
        }

        protected override void Run()
        {
            // An IOException ends the loop for good; any other exception is swallowed and the next
            // receive is attempted until a stop is requested.
            while( !IsStopping() )
            {
                try
                {
                    BitmapBuffer.ReceiveBitmapData();

                    NewDataReceived.Set();
                }
                catch( System.IO.IOException )
                {
                    // The buffer has dropped the connection and so reported it; every later read
                    // would fail too.
                    break;
                }
                catch( Exception )
                {
                    
                }
            }
        }
    }
}
