/*
 * Keeps at most MaxSize values in a List<T>. Once the list is full, Add overwrites the oldest
 * value, so the newest MaxSize values remain. _Pivot is the physical slot of logical element 0,
 * and it is nonzero only while the list is full, because RemoveAt, Insert, Clear and ResetMaxSize
 * rebuild or reset the storage with _Pivot 0 when they make room. Public members take logical
 * indexes and translate them through Conv2Real and Conv2Virtual, which leave indexes unchanged
 * until the list fills. The storage always holds exactly _CurrentSize items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolriLix.CommonLibrary.Collections
{
    /// <summary>リングバッファを実現する配列ベースの原始リスト</summary>
    /// <typeparam name="T">値の型</typeparam>
    public class RingList<T> : IList<T>
    {
        #region Members
        /// <summary>内部リスト</summary>
        private List<T> _InnerList;

        /// <summary>状態リセット用ポインタ</summary>
        private int _Pivot;

        /// <summary>リストの最大サイズ</summary>
        private int _MaxSize;

        /// <summary>現在使用サイズ</summary>
        private int _CurrentSize;
        #endregion

        /// <summary>リングバッファを実現する配列ベースの原始リスト</summary>
        /// <param name="MaxSize">指定要素数確定のバッファ</param>
        public RingList(int MaxSize)
        {
            // List<T> rejects a negative capacity, and the exception is rethrown naming the
            // MaxSize parameter.
            try
            {
                _InnerList = new List<T>(MaxSize);
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new ArgumentOutOfRangeException("MaxSize");
            }
            _Pivot = 0;
            _MaxSize = MaxSize;
            _CurrentSize = 0;
        }

        #region IList Members
        /// <summary>添字による要素の取得／設定を行う</summary>
        /// <param name="index">添字</param>
        /// <returns>添字位置に格納されている要素</returns>
        public T this[int index]
        {
            get
            {
                // Bounds use the logical count and throw IndexOutOfRangeException rather than
                // ArgumentOutOfRangeException.
                if (index < 0 || index >= _CurrentSize) throw new IndexOutOfRangeException();
                // Example: with MaxSize 3, after adding a, b, c and d the storage is [d b c] with
                // _Pivot 1, so index 0 maps to slot 1 (b) and index 2 maps to slot 0 (d).
                var RealIndex = Conv2Real(index);
                return (_InnerList[RealIndex]);
            }
            set
            {
                if (index < 0 || index >= _CurrentSize) throw new IndexOutOfRangeException();
                var RealIndex = Conv2Real(index);
                _InnerList[RealIndex] = value;
            }
        }

        /// <summary>指定したデータが、リストの何番目にあるか調べる</summary>
        /// <param name="item">探すデータ</param>
        /// <returns>リスト中の何番目にあるか</returns>
        public int IndexOf(T item)
        {
            // Searches from _Pivot to the end and then the slots before _Pivot, which is logical
            // order, so the first logical match is found and converted back to a logical index.
            var index = _InnerList.IndexOf(item, _Pivot);
            if (index == -1) index = _InnerList.IndexOf(item, 0, _Pivot);
            if (index != -1) return Conv2Virtual(index);
            return -1;
        }

        /// <summary>リスト要素を挿入する</summary>
        /// <param name="index">挿入位置</param>
        /// <param name="item">要素の値</param>
        public void Insert(int index, T item)
        {
            // index may equal the count, which means append.
            if (index < 0 || index > _CurrentSize) throw new ArgumentOutOfRangeException("index");
            // Not full: _Pivot is 0, so physical and logical positions agree.
            if (_CurrentSize < _MaxSize)
            {
                _InnerList.Insert(index, item);
                ++_CurrentSize;
            }
            else if (index == _CurrentSize) Add(item);
            else
            {
                // Full and inserting before the end: the last value is dropped first (RemoveAt
                // rebuilds in logical order with _Pivot 0), then the item is inserted. Example:
                // full [a b c] with Insert(1, x) gives a x b. Appending to a full list goes
                // through Add instead, which drops the first value.
                RemoveAt(_CurrentSize - 1);
                _InnerList.Insert(index, item);
                ++_CurrentSize;
            }
        }

        /// <summary>要素を削除する</summary>
        /// <param name="index">削除する要素の番地</param>
        public void RemoveAt(int index)
        {
            if (index < 0 || index >= _CurrentSize) throw new ArgumentOutOfRangeException("index");
            // Not full: _Pivot is 0, so the index is removed directly.
            if (_CurrentSize < _MaxSize) _InnerList.RemoveAt(index);
            else
            {
                // Full: copies every other value in logical order into a new list, which unrotates
                // the storage, so _Pivot returns to 0.
                var TmpArray = new List<T>(_CurrentSize);
                for (var i = 0; i < _CurrentSize; ++i)
                {
                    if (index != i) TmpArray.Add(_InnerList[Conv2Real(i)]);
                }
                _InnerList = TmpArray;
                _Pivot = 0;
            }
            _CurrentSize--;
        }

        /// <summary>リストに要素を追加する</summary>
        /// <param name="item">追加する要素の値</param>
        public void Add(T item)
        {
            if (_CurrentSize < _MaxSize)
            {
                _InnerList.Add(item);
                ++_CurrentSize;
            }
            else
            {
                // Full: the pivot advances, and the slot just behind it, which held the oldest
                // value, is overwritten, so the count stays the same. Example: MaxSize 3 holding
                // [a b c] with _Pivot 0; Add(d) moves _Pivot to 1 and writes slot 0, giving [d b
                // c], read as b c d. At _Pivot 0 the slot behind wraps to MaxSize - 1.
                InclimentPivot();
                var WriteIndex = (_Pivot - 1);
                WriteIndex = ((WriteIndex < 0) ? (_MaxSize - 1) : WriteIndex);
                _InnerList[WriteIndex] = item;
            }
        }

        /// <summary>要素を削除する</summary>
        public void Clear()
        {
            _InnerList.Clear();
            _Pivot = 0;
            _CurrentSize = 0;
        }

        /// <summary>指定要素がリストに格納されているか調べる</summary>
        /// <param name="item">格納されているかを知りたい要素の値</param>
        /// <returns>指定要素の値が格納されている場合、true。そうでなければ、false。</returns>
        public bool Contains(T item)
        {
            // Order does not matter here, so the physical storage is searched directly.
            return _InnerList.Contains(item);
        }

        /// <summary>配列のコピー</summary>
        /// <param name="array">コピー先</param>
        /// <param name="arrayIndex">コピーを開始するインデックス</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            if (array == null) throw new ArgumentNullException("array");
            if (arrayIndex < 0) throw new ArgumentOutOfRangeException();
            if ((_CurrentSize + arrayIndex) > array.Length) throw new ArgumentException();
            // Values are written in logical order through the indexer.
            for (var i = 0; i < _CurrentSize; ++i)
            {
                array[i + arrayIndex] = this[i];
            }
        }

        /// <summary>要素数</summary>
        public int Count
        {
            get { return (_CurrentSize); }
        }

        /// <summary>読み込み専用（注 : 意味は無い）</summary>
        public bool IsReadOnly
        {
            get { return (false); }
        }

        /// <summary>要素数を減らす</summary>
        /// <param name="item">削除する要素の値</param>
        /// <returns>指定要素を削除した場合true。そうでなければ、false。</returns>
        public bool Remove(T item)
        {
            // Collects the logical index of every matching value, so all equal values are removed,
            // not only the first.
            var TmpComparer = EqualityComparer<T>.Default;
            var indexes = new List<int>();
            for (var i = 0; i < _InnerList.Count; ++i)
            {
                if (TmpComparer.Equals(item, _InnerList[i]))
                {
                    indexes.Add(Conv2Virtual(i));
                }
            }
            if (indexes.Count == 0) return false;
            else
            {
                // Removes from the highest index down, so earlier removals never shift indexes
                // still pending. Example: [a b a] gives indexes 0 and 2, and removing 2 then 0
                // leaves [b].
                indexes.Sort();
                indexes.Reverse();
                foreach (var index in indexes)
                {
                    RemoveAt(index);
                }
                return true;
            }
        }

        /// <summary>反復子</summary>
        /// <returns>反復子</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Reads through the indexer on each step, with no check for changes made during
            // iteration.
            for (var i = 0; i < _CurrentSize; ++i) yield return this[i];
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        /// <summary>最大要素数</summary>
        public int MaxSize { get { return (_MaxSize); } }

        /// <summary>新リストの最大要素サイズを指定する</summary>
        /// <param name="NewMaxSize">新リストの最大要素サイズ</param>
        /// <remarks>現在の要素数がNewMaxSizeを超えている場合は、末尾側から格納した分だけ再格納する。</remarks>
        public void ResetMaxSize(int NewMaxSize)
        {
            if (NewMaxSize < 0) throw new ArgumentOutOfRangeException("NewMaxSize");
            if (_MaxSize == NewMaxSize) return;

            // Fewer values than the new maximum: all values are copied in logical order.
            if (_CurrentSize < NewMaxSize)
            {
                var NewList = new List<T>(NewMaxSize);
                for (var i = 0; i < _CurrentSize; ++i)
                {
                    NewList.Add(this[i]);
                }
                _InnerList = NewList;
            }
            else
            {
                // Shrinking to NewMaxSize or fewer: only the last NewMaxSize logical values, the
                // newest, are kept. Example: 5 values with NewMaxSize 3 copies indexes 2, 3 and 4.
                var NewList = new List<T>(NewMaxSize);
                for (var i = (_CurrentSize - NewMaxSize); i < _CurrentSize; ++i)
                {
                    NewList.Add(this[i]);
                }
                _CurrentSize = NewMaxSize;
                _InnerList = NewList;
            }
            // Both branches rebuild in logical order, so the pivot restarts at 0.
            _Pivot = 0;
            _MaxSize = NewMaxSize;
        }

        /// <summary>物理配置の添字を内部処理で使われている添字へ変換する</summary>
        /// <param name="RealIndex">物理配置の添字</param>
        /// <returns>内部処理で使われている添字</returns>
        private int Conv2Virtual(int RealIndex)
        {
            if (RealIndex < 0 || RealIndex > _CurrentSize) throw new ArgumentOutOfRangeException("RealIndex");
            if (_CurrentSize < _MaxSize) return (RealIndex);

            // Full: the physical slot minus the pivot, wrapped by the count; adding _CurrentSize
            // first keeps the value non-negative before %. Example: with _Pivot 1 and count 3,
            // slot 0 gives (0 - 1 + 3) % 3 = 2 and slot 1 gives 0.
            var ret = (RealIndex - _Pivot + _CurrentSize);
            // The zero check also keeps % off a zero count when both sizes are 0.
            if (ret == 0) return 0;
            else return (ret % _CurrentSize);
        }

        /// <summary>内部処理で使われている添字を、物理的に配置した配列でのインデックスへ変換する</summary>
        /// <param name="VirtualIndex">内部処理で使われている添字</param>
        /// <returns>物理的に配置した配列での添字</returns>
        private int Conv2Real(int VirtualIndex)
        {
            if (VirtualIndex < 0 || VirtualIndex > _CurrentSize) throw new ArgumentOutOfRangeException("VirtualIndex");
            if (_CurrentSize < _MaxSize) return (VirtualIndex);

            // Full: the logical index is offset by the pivot and wrapped, which is the inverse of
            // Conv2Virtual.
            var ret = (_Pivot + VirtualIndex);
            if (ret == 0) return 0;
            else return (ret % _CurrentSize);
        }

        /// <summary>_Pivot の値を増やす</summary>
        private void InclimentPivot()
        {
            // Wraps to 0 after the last slot, so _Pivot stays in 0 to _CurrentSize - 1.
            if ((_Pivot + 1) < _CurrentSize) ++_Pivot;
            else _Pivot = 0;
        }
    }
}
