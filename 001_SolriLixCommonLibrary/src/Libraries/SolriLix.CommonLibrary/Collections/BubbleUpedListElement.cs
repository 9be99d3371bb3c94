/*
 * Node type for BubbleUpedList that holds one value plus Next and Previous links. The links can be
 * set only from within this assembly, so outside code can read and walk the chain but only the
 * list rewires it, while the stored value stays freely writable.
 */
namespace SolriLix.CommonLibrary.Collections
{
    /// <summary>[BubbleUpedList&lt;T&gt;]がリストに格納するノードを表す。</summary>
    /// <typeparam name="T">リスト要素が保持する値の型</typeparam>
    public sealed class BubbleUpedListElement<T>
    {
        #region Constructor/Destructor
        /// <summary>本クラスのコンストラクタ</summary>
        /// <param name="next">遷移先ノード</param>
        /// <param name="previous">遷移元ノード</param>
        public BubbleUpedListElement(T element, BubbleUpedListElement<T> next, BubbleUpedListElement<T> previous)
        {
            // Links are stored as given, and neither neighbour is updated to point back here; that
            // is why Add sets the old head's Previous itself.
            Next = next;
            Previous = previous;
            Element = element;
        }

        /// <summary>本クラスのコンストラクタ</summary>
        public BubbleUpedListElement(T element)
            : this(element, null, null)
        {
        }

        /// <summary>本クラスのコンストラクタ</summary>
        public BubbleUpedListElement()
            : this(default(T), null, null)
        {
        }
        #endregion

        /// <summary>遷移先ノード</summary>
        public BubbleUpedListElement<T> Next { get; internal set; }

        /// <summary> 遷移元ノード</summary>
        public BubbleUpedListElement<T> Previous { get; internal set; }

        /// <summary>要素が保持する値</summary>
        public T Element { get; set; }
    }
    
}
