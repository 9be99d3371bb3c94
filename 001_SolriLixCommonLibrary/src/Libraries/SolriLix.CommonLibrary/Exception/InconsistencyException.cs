using System;

namespace SolriLix
{
    /// <summary>存在しえない難問例外クラス</summary>
    public class InconsistencyException : Exception
    {
        #region Constructor
        /// <summary>メッセージを有する存在しえない、クラスの初期化</summary>
        /// <param name="message">例外を説明するエラー メッセージ</param>
        public InconsistencyException(string message)
            : base(message)
        {
        }

        /// <summary>メッセージ内部例外を有する存在しえない、クラスの初期化</summary>
        /// <param name="message">例外を説明するエラー メッセージ</param>
        /// <param name="InnerException">ネストされた例外を保持し、ない場合は null 参照 (Visual Basic では Nothing)</param>
        public InconsistencyException(string message, Exception InnerException)
            : base(message, InnerException)
        {
        }
        #endregion
    }
}
