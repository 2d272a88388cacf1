/*
 * Wraps a queue and signals an auto-reset event on every Enqueue, so a consumer thread can wait on
 * newDataEventHandle and then call Dequeue.
 */
using System.Collections.Generic;
using System.Threading;


namespace MeltaRel.RemoteDisplay.Internal
{
    public class EventQueue <T>
    {
        #region Properties

        public int Count
        {
            get { return queue.Count; }
        }
        #endregion

        #region Public Interface

        public virtual void Enqueue(T item)
        {
            // Add the item to the queue.
            queue.Enqueue(item);
            // An AutoResetEvent stays signalled only until one waiter is released. Several
            // enqueues before a wait produce a single wakeup, so a consumer that takes one item
            // per signal leaves the rest queued.
            this.newDataEventHandle.Set();
        }

        public virtual T Dequeue()
        {
            // Queue.Dequeue throws InvalidOperationException when the queue is empty.
            return queue.Dequeue();
        }

        #endregion
        #region Members

        public EventWaitHandle newDataEventHandle = new AutoResetEvent(false);
        private readonly Queue<T> queue = new Queue<T>();

        #endregion

    }

}
