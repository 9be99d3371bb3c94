/*
 * Keeps values in a doubly linked chain of BubbleUpedListElement nodes. New values are pushed at
 * the head, and callers can move a node one step toward the head (Bubbling) or straight to it
 * (MoveToHead), so values the caller promotes gather near the front. Head, Tail and Count are
 * shared state that every mutator updates together. Each mutator that changes the chain raises the
 * private CollectionChanged event. Enumerators subscribe to that event when created and throw on
 * their next MoveNext or Current once it fires, so changing the list inside a foreach makes the
 * loop fail.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SolriLix.CommonLibrary.Collections
{
    /// <summary>双方向リストを表すクラス</summary>
    /// <typeparam name="T">リスト要素が保持する値の型</typeparam>
    public partial class BubbleUpedList<T> : ICollection<T>
    {
        #region Events
        /// <summary>Collectionに変更が加えられたときのイベント</summary>
        private event EventHandler CollectionChanged;
        #endregion

        #region Constructor / Destructor
        /// <summary>双方向リストを表すクラスのコンストラクタ</summary>
        public BubbleUpedList()
        {
            // An empty list has Head and Tail both null and Count 0; Add relies on the two
            // references being null together or set together.
            Head = null;
            Tail = null;
            Count = 0;
        }
        #endregion

        /// <summary>リストの先頭</summary>
        public BubbleUpedListElement<T> Head { get; private set; }

        /// <summary>内部リストの終端を指す、リスト要素ノード</summary>
        public BubbleUpedListElement<T> Tail { get; private set; }

        /// <summary>ノードをリストへ追加する</summary>
        /// <param name="item">追加するデータ</param>
        public void Add(T item)
        {
            // Head and Tail must be both null (empty) or both set; any mixed state falls through
            // to the else branch and is reported as InconsistencyException.
            if ((Head == null) && (Tail == null))
            {
                Head = new BubbleUpedListElement<T>(item);
                Tail = Head;
            }
            else if ((Head != null) && (Tail != null))
            {
                // Values are prepended: the new node links forward to the old head, and the old
                // head's Previous is pointed back at it. Example: adding C to A B gives C A B, and
                // Tail stays on B.
                var e = Head;
                Head = new BubbleUpedListElement<T>(item, e, null);
                e.Previous = Head;
            }
            else
            {
                throw new InconsistencyException("inner state is invalid");
            }
            Count++;

            OnCollectionChanged(this, EventArgs.Empty);
        }

        /// <summary>指定した要素に対し、バブリング演算を行う</summary>
        /// <param name="element">バブリングの対象となるリスト要素</param>
        public void Bubbling(BubbleUpedListElement<T> element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // The head has no predecessor to swap with, so it returns without raising
            // CollectionChanged, and open enumerators stay valid.
            if (Head == element)
            {
                return;
            }

            // Unlink step: the element's neighbours are joined to each other. The element must be
            // a node of this list and not its head (handled above), so Previous is non-null here.
            var next = element.Next;
            var previous = element.Previous;
            previous.Next = next;
            if (next != null)
            {
                next.Previous = previous;
            }
            else
            {
                // The element was the tail, so its predecessor becomes the new tail.
                Tail = previous;
                previous.Next = null;
            }

            // Relink step: the element is placed between its old predecessor and that node's own
            // predecessor, which swaps the two. Example: in A B C, Bubbling(C) unlinks C (Tail
            // becomes B) and then places it between A and B, giving A C B.
            next = previous;
            previous = previous.Previous;
            element.Previous = previous;
            element.Next = next;
            if (previous != null)
            {
                previous.Next = element;
            }
            else
            {
                // The old predecessor was the head, so the element takes its place.
                Head = element;
            }
            next.Previous = element;

            OnCollectionChanged(this, EventArgs.Empty);
        }

        /// <summary>指定した要素内部リストの先頭へ移動させる</summary>
        /// <param name="element">移動の対象となる要素</param>
        public void MoveToHead(BubbleUpedListElement<T> element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // Already at the head: returns without raising the event.
            if (element == Head)
            {
                return;
            }

            // Unlink: the following node, or Tail when the element is last, is joined to the
            // element's predecessor, which is non-null because the element is not the head.
            if (element.Next != null)
            {
                element.Next.Previous = element.Previous;
            }
            else
            {
                Tail = element.Previous;
            }
            element.Previous.Next = element.Next;

            // Relink at the front. Example: in A B C, MoveToHead(C) sets Tail to B and then links
            // C before A, giving C A B.
            element.Next = Head;
            Head.Previous = element;
            element.Previous = null;
            Head = element;

            OnCollectionChanged(this, EventArgs.Empty);
        }

        /// <summary>要素を削除する</summary>
        public void Clear()
        {
            // Only the three fields are reset, without visiting any node.
            Head = null;
            Tail = null;
            Count = 0;

            OnCollectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// コピー
        /// </summary>
        /// <param name="array">コピーする配列</param>
        /// <param name="arrayIndex">コピーを開始するインデックス</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            // arrayIndex may equal array.Length, which passes when Count is 0. Example: with Count
            // 3, array length 5 and arrayIndex 2, both checks pass and slots 2 to 4 are filled in
            // head-to-tail order.
            if ((arrayIndex < 0) || (arrayIndex > array.Length))
            {
                throw new ArgumentOutOfRangeException("arrayIndex");
            }
            if ((Count + arrayIndex) > array.Length)
            {
                throw new ArgumentException("array size too small");
            }

            // Walks from Head for exactly Count steps, so Count must match the chain length.
            var it = Head;
            for (var i = arrayIndex; i < (arrayIndex + Count); i++)
            {
                array[i] = it.Element;
                it = it.Next;
            }
        }

        /// <summary>リスト数</summary>
        public int Count { get; private set; }

        /// <summary>読み込み専用フラグ</summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>要素を削除する</summary>
        /// <param name="element">削除する要素</param>
        public void Remove(BubbleUpedListElement<T> element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            //  削除する要素が先頭かつ終端の場合
            if ((element.Next == null) && (element.Previous == null))
            {
                Head = null;
                Tail = null;
            }
            //  削除する要素が終端の場合
            else if ((element.Next == null))
            {
                Tail = element.Previous;
                Tail.Next = null;
            }
            //    削除する要素が始端の場合
            else if (element.Previous == null)
            {
                Head = element.Next;
                Head.Previous = null;
            }
            else
            {
                element.Next.Previous = element.Previous;
                element.Previous.Next = element.Next;
            }
            // Count drops by one whichever branch ran; the element must belong to this list, as
            // membership is not checked.
            Count--;

            OnCollectionChanged(this, EventArgs.Empty);
        }

        /// <summary>リスト要素をまとめて削除する</summary>
        /// <param name="size">末尾から削除するリスト要素数</param>
        /// <returns>削除されたリスト要素の先頭</returns>
        public BubbleUpedListElement<T> RangeRemoveFromTail(int size)
        {
            if (size < 0)
            {
                throw new ArgumentOutOfRangeException("size");
            }

            // Steps back size nodes from Tail. retVal ends on the node that becomes the new tail,
            // or on null when the walk passes the head.
            var retVal = Tail;
            for (var i = 0; i < size; i++)
            {
                if (retVal == null) break;
                retVal = retVal.Previous;
            }
            // The whole chain is removed, and the detached run starts at the old Head.
            if (retVal == null)
            {
                retVal = Head;
                Head = null;
                Tail = null;
            }
            else
            {
                // Cut after retVal: it becomes the tail, and its old Next is returned as the first
                // removed node. Example: A B C D with size 2 stops on B, so Tail is B and C is
                // returned with C D detached; size 0 stops on Tail and returns null.
                Tail = retVal;
                retVal = retVal.Next;
                Tail.Next = null;
            }
            // Count is clamped at 0 because size may exceed it. Example: with 3 nodes and size 5
            // the walk passes the head, all nodes go, and 3 - 5 is raised to 0.
            Count -= size;
            if (Count < 0) Count = 0;

            // Raised even when nothing was removed (size 0).
            OnCollectionChanged(this, EventArgs.Empty);

            return retVal;
        }

        /// <summary>Collectionに変更が加えられたときのイベント</summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベントに関連するデータ</param>
        protected void OnCollectionChanged(object sender, EventArgs e)
        {
            // Checks for subscribers first, because invoking a null delegate would throw.
            if (CollectionChanged != null)
            {
                CollectionChanged(sender, e);
            }
        }

        #region ICollection members
        /// <summary>指定した値がリストに格納されているか調べる</summary>
        /// <param name="item">探す値</param>
        /// <returns>格納されている場合、true。そうでなければ、false。</returns>
        public bool Contains(T item)
        {
            return (Find(item) != null);
        }

        /// <summary>指定した値を持つ最初の要素を削除する</summary>
        /// <param name="item">削除する値</param>
        /// <returns>要素を削除した場合、true。そうでなければ、false。</returns>
        public bool Remove(T item)
        {
            // Only the first match found from the head is removed.
            var element = Find(item);
            if (element == null)
            {
                return false;
            }
            Remove(element);
            return true;
        }

        /// <summary>指定した値を持つ最初の要素を先頭から探す</summary>
        /// <param name="item">探す値</param>
        /// <returns>見つかった要素。見つからない場合、null。</returns>
        private BubbleUpedListElement<T> Find(T item)
        {
            // EqualityComparer<T>.Default decides matches, so T's own equality is used and a null
            // value can be searched for.
            var comparer = EqualityComparer<T>.Default;
            for (var it = Head; it != null; it = it.Next)
            {
                if (comparer.Equals(it.Element, item))
                {
                    return it;
                }
            }
            return null;
        }

        /// <summary>内包要素の反復子を返す。</summary>
        /// <returns>内包要素の反復子</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Each call creates a new enumerator that subscribes to CollectionChanged and stays
            // subscribed until its Dispose, which foreach calls.
            return new BubbledListEnumerator<T>(this);
        }
        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region Agent Class
        /// <summary>[BubbleUpedList&lt;T&gt;]の反復子を提供する</summary>
        private class BubbledListEnumerator<U> : IEnumerator<U>
        {
            #region Members
            /// <summary>現在反演算中の要素を格納します</summary>
            private BubbleUpedListElement<U> Current_;

            /// <summary>コレクションに変更が加えられてるか示します</summary>
            private bool IsCollectionChanged_;

            /// <summary>[CollectionChanged]時に呼ばれるメソッド</summary>
            private EventHandler CollectionChangedProc_;

            /// <summary>[BubbleUpedList&lt;T&gt;]のクラスへの参照</summary>
            private BubbleUpedList<U> Parent_;

            /// <summary>終端を表したフラグ</summary>
            private bool IsReachEOF_;
            #endregion

            #region Constructor/Destructor
            /// <summary>コンストラクタ</summary>
            /// <param name="parent">[BubbleUpedList&lt;T&gt;]のクラスへの参照</param>
            public BubbledListEnumerator(BubbleUpedList<U> parent)
            {
                if (parent == null)
                {
                    throw new ArgumentNullException("parent");
                }
                IsCollectionChanged_ = false;
                // The handler only sets a flag. It is kept in a field so Dispose can unsubscribe
                // the same delegate instance.
                CollectionChangedProc_ = (sender, e) => IsCollectionChanged_ = true;
                parent.CollectionChanged += CollectionChangedProc_;

                Parent_ = parent;
                // Current_ null with IsReachEOF_ false marks the position before the first
                // element.
                IsReachEOF_ = false;
                Current_ = null;
            }
            #endregion

            #region IEnumerator Members
            /// <summary>要素を返す</summary>
            /// <exception cref="System.ObjectDisposedException">不正なオブジェクトにアクセスがあった。</exception>
            /// <exception cref="System.InvalidOperationException">列挙子の初期化後、コレクションへ変更が加えられた。
            ///                                                    または、不正なオブジェクトへのアクセスがあった。</exception>
            public U Current
            {
                get
                {
                    // Parent_ is null only after Dispose.
                    if (Parent_ == null)
                    {
                        throw new ObjectDisposedException(ToString());
                    }
                    if (IsCollectionChanged_)
                    {
                        throw new System.InvalidOperationException("Collection was changed.");
                    }

                    // Current_ is null before the first MoveNext or after MoveNext returned false;
                    // the resulting NullReferenceException is reported as
                    // InvalidOperationException.
                    try
                    {
                        return (Current_.Element);
                    }
                    catch (NullReferenceException)
                    {
                        throw new InvalidOperationException("Current Enumerator state is invalid");
                    }
                }
            }

            /// <summary>要素を破棄する</summary>
            public void Dispose()
            {
                // Unsubscribing lets the list drop its reference to this enumerator. Clearing
                // Parent_ makes later Current and MoveNext calls throw ObjectDisposedException.
                Parent_.CollectionChanged -= CollectionChangedProc_;
                Parent_ = null;
            }

            object System.Collections.IEnumerator.Current
            {
                get { return (Current); }
            }

            /// <summary>巡回を行い、次の値を返す</summary>
            /// <returns>列挙子の次の要素。ただし、終端の場合、[false]</returns>
            /// <exception cref="System.ObjectDisposedException">不正なオブジェクトにアクセスがあった。/</exception>
            /// <exception cref="InvalidOperationException">列挙子の初期化後、コレクションへ変更が加えられた。
            ///                                             または、不正なオブジェクトへのアクセスがあった。</exception>
            public bool MoveNext()
            {
                if (Parent_ == null)
                {
                    throw new ObjectDisposedException(ToString());
                }
                if (IsCollectionChanged_)
                {
                    throw new InvalidOperationException("Collection was changed.");
                }

                // The first call starts at Head; later calls advance along Next.
                if (!IsReachEOF_ && (Current_ == null))
                {
                    Current_ = Parent_.Head;
                }
                else
                {
                    Current_ = Current_.Next;
                }
                // The flag records whether a node was reached, so it is true while the enumerator
                // is positioned on an element, and the same value is returned.
                return ((IsReachEOF_ = (Current_ != null)));
            }

            /// <summary>列挙子を初期状態に戻す</summary>
            /// <exception cref="NotSupportedException">初期状態へと戻すことはないため、リセットはサポートされない。</exception>
            public void Reset()
            {
                throw new NotSupportedException("Reset method isn't implemented.");
            }
            #endregion
        }
        #endregion
    }
    
}
