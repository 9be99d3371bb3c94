/*
 * Thread-shared FIFO queue whose consumers block until an item arrives or a timeout passes. A
 * semaphore counts queued items: Enqueue adds an item under the lock and releases one count, and
 * Dequeue first takes a count and then removes an item under the lock, so a consumer that gets
 * past the wait finds an item. Dequeue reports success in the bool of the returned Pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SolriLix.CommonLibrary.Threading
{
    /// <summary>
    /// スレッド間で共有できる排他制御付きキュー
    /// </summary>
    public class ExclusiveQueue<T> : IDisposable
    {
        #region Constructor
        /// <summary>
        /// 本クラスのコンストラクタ
        /// </summary>
        public ExclusiveQueue()
        {
        }
        #endregion

        #region privates
        /// <summary>排他制御用変数</summary>
        private readonly object SyncRoot_ = new object(); 

        /// <summary>スレッド間通信用オブジェクト</summary>
        private Semaphore WaitGate_ = new Semaphore(0, int.MaxValue);

        /// <summary>格納用キュー</summary>
        private Queue<T> SourceQueue_ = new Queue<T>();
        #endregion

        #region Public fields
        /// <summary>無限に待つ場合の定数</summary>
        public static readonly TimeSpan Infinity = Timeout.InfiniteTimeSpan;
        #endregion

        /// <summary>キューの格納数</summary>
        public int Count
        {
            get
            {
                int retVal;
                // The count is read under the lock but may change as soon as it is returned.
                lock (SyncRoot_)
                {
                    retVal = (SourceQueue_.Count);
                }
                return (retVal);
            }
        }

        /// <summary>オブジェクトをエンキューする</summary>
        /// <param name="item">エンキューするオブジェクト</param>
        public void Enqueue(T item)
        {
            lock (SyncRoot_)
            {
                SourceQueue_.Enqueue(item);
                // Released after the item is in the queue and inside the lock, so a woken consumer
                // cannot reach an empty queue.
                WaitGate_.Release();
            }
        }

        /// <summary>オブジェクトをデキューする</summary>
        /// <returns>デキューするオブジェクト</returns>
        public Pair<T, bool> Dequeue()
        {
            // Infinity is Timeout.InfiniteTimeSpan, so this waits with no limit.
            return (Dequeue(Infinity));
        }

        /// <summary>オブジェクトをデキューする</summary>
        /// <param name="timeOut">デキューまでのタイムアウト時間</param>
        /// <returns>デキューするオブジェクト</returns>
        public Pair<T, bool> Dequeue(TimeSpan timeOut)
        {
            // Waits outside the lock, so blocked consumers do not stop producers from enqueuing;
            // on timeout it returns default(T) with false.
            if (!WaitGate_.WaitOne(timeOut, false))
            {
                return (new Pair<T, bool>(default(T), false));
            }

            Pair<T, bool> retVal;
            lock (SyncRoot_)
            {
                retVal = new Pair<T, bool>();
                retVal.ValueU = true;
                retVal.ValueT = SourceQueue_.Dequeue();
            }
            return (retVal);
        }
        #region IDisposable members

        /// <summary>
        /// オブジェクトの破棄
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// オブジェクトの破棄
        /// </summary>
        private void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                try
                {
                    // Closing the semaphore releases its handle, and any exception from Close is
                    // ignored.
                    WaitGate_.Close();
                }
                catch
                {
                }
            }
            GC.SuppressFinalize(this);
        }
        #endregion
    }

}
