namespace SolriLix.TextLibrary.Tokenize
{
  /// <summary>
  /// Values start at 1, so the default zero matches no named member.
  /// </summary>
  public enum CharacterAttribute : byte
  {
    /// <summary>
    /// 文字の終端ではない。
    /// </summary>
    NonTerminal = 1,

    /// <summary>
    /// 終端
    /// </summary>
    Termial,

    /// <summary>
    /// ストリームの終端
    /// </summary>
    EOF,
  }
}
