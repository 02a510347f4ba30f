using System;
using System.Collections.Concurrent;
using System.Threading;

namespace TALRANIA.Net.Communication
{
    public class MyQueueWaitHandle<T> : ConcurrentQueue<T>, IDisposable
    {
        private AutoResetEvent waitHandle;

        public MyQueueWaitHandle()
        {
            waitHandle = new AutoResetEvent(false);
        }

        /// <summary>
        /// Hides the base Enqueue rather than overriding it, so only calls made through this type
        /// set the event.
        /// </summary>
        public void Enqueue(T obj)
        {
            base.Enqueue(obj);
            waitHandle.Set();
        }

        public bool TryDequeue(out T obj)
        {
            if (this.IsEmpty)
            {
                obj = default(T);
                return false;
            }
            var found = base.TryDequeue(out obj);
            // The event is left signalled while items remain, so a consumer woken by it keeps
            // draining and one Set is not lost when several items were queued.
            if (this.Count <= 0)
            {
                waitHandle.Reset();
                // An item queued between the count check and the reset sets the event again.
                if (!this.IsEmpty) { waitHandle.Set(); }
                return found;
            }
            waitHandle.Set();
            return found;

        }

        public void Clear()
        {
            while (!this.IsEmpty)
            {
                base.TryDequeue(out _);

            }
        }

        public AutoResetEvent GetWaitHandle()
        {
            return waitHandle;
        }


        /** Here we signal the handle in order to release waiting threads and avoid starving. 
		In case of Stop request this releases the waited handles.
		*/
        public void Dispose()
        {
            // Only sets the event, waking a waiting consumer so it can see a stop request; the
            // handle itself is not released.
            waitHandle.Set();
        }
    }




}
