/*
 * Pairs a source string with a non-null check and a non-negative index; both values are fixed once
 * the constructor has validated them.
 */
using System;

namespace SolriLix.TextLibrary.Tokenize
{
  public class TokenElement
  {
    public TokenElement(string source, int index)
    {
      if(source == null) 
      {
        throw new ArgumentNullException("source");
      }
      // Zero is accepted, and the index is not compared with the length of the source.
      if(index < 0)
      {
        throw new ArgumentOutOfRangeException("index");
      }
      
      Source = source;
      Index = index;
    }

    public string Source 
    {
      get;
      private set;
    }
    
    public int Index
    {
      get;
      private set;
    }
  }
}
