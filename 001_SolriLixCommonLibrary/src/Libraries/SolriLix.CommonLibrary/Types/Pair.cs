namespace SolriLix.CommonLibrary
{
    /// <summary>２つの型の組みを持つ構造体</summary>
    /// <typeparam name="T">値の型１</typeparam>
    /// <typeparam name="U">値の型２</typeparam>
    public struct Pair<T, U>
    {
        #region Constructor
        /// <summary>本構造体のコンストラクタ</summary>
        /// <param name="t">値１</param>
        /// <param name="u">値２</param>
        public Pair(T t, U u)
            : this()
        {
            // The this() call lets the auto-properties be assigned in a struct constructor. As a
            // struct, a Pair is copied on return, so setting its values changes only that copy.
            ValueT = t;
            ValueU = u;
        }
        #endregion

        /// <summary>値１</summary>
        public T ValueT { get; set; }

        /// <summary>値２</summary>
        public U ValueU { get; set; }
    }

}
