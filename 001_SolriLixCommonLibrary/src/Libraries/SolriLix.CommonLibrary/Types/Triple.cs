namespace SolriLix.CommonLibrary
{
    /// <summary>３つの型の組みを持つ構造体</summary>
    /// <typeparam name="T">値の型１</typeparam>
    /// <typeparam name="U">値の型２</typeparam>
    /// <typeparam name="V">値の型３</typeparam>
    public struct Triple<T, U, V>
    {
        #region Constructor
        /// <summary>本構造体のコンストラクタ</summary>
        /// <param name="t">値１</param>
        /// <param name="u">値２</param>
        /// <param name="v">値３</param>
        public Triple(T t, U u, V v)
            : this()
        {
            // The this() call lets the auto-properties of this struct be assigned in the
            // constructor. Like Pair, a Triple is copied on assignment and return, so changes
            // affect only that copy.
            ValueT = t;
            ValueU= u;
            ValueV = v;
        }
        #endregion

        /// <summary>値１</summary>
        public T ValueT { get; set; }

        /// <summary>値２</summary>
        public U ValueU { get; set; }

        /// <summary>値３</summary>
        public V ValueV { get; set; }
    }

}
