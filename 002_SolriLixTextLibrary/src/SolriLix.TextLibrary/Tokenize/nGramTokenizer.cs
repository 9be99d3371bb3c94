/*
 * Cuts a CharacterStream into character n-grams that overlap and slide one element at a time. Each
 * window starts at the current element and joins up to n values; a terminal or the EOF element is
 * written as TerminalIdentifier and closes the window. A window becomes a token, indexed by its
 * first element, only when it spans exactly n elements, and the run stops once a window reaches
 * EOF or the stream runs out.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SolriLix.CommonLibrary;

namespace SolriLix.TextLibrary.Tokenize
{
    public class nGramTokenizer
    {
        /// <summary>
        /// Marker used by the one-argument constructor.
        /// </summary>
        public const string DefaultTerminalIdentifier = "ຠ";

        //--Method--//
        public nGramTokenizer(int n, string terminalIdentifier)
        {
            // Only null is rejected for the identifier; an empty one is accepted and then leaves
            // terminals and EOF out of token text.
            if (n <= 0)
            { 
                throw new ArgumentOutOfRangeException("n");
            }
            if (terminalIdentifier == null)
            { 
                throw new ArgumentNullException("terminalIdentifier");
            }

            this.n = n;
            TerminalIdentifier = terminalIdentifier;
        }

        public nGramTokenizer(int n)
            : this(n, DefaultTerminalIdentifier)
        {
        }
    
        //--Proerty--//
        public int n
        {
            get;
            private set;
        }
        public string TerminalIdentifier
        {
            get;
            private set;
        }

        //--Public Method--//
        public IList<TokenElement> GetToken(CharacterStream source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            List<TokenElement> _tokenElments = new List<TokenElement>();
            StringBuilder sb = new StringBuilder();

            // The first Read moves onto element 0; only a stream with no elements throws here, and
            // one from CharacterStreamBuilder always holds its EOF element.
            try
            { source.Read(); }
            catch (InvalidOperationException)
            {
                // The stream is empty
                return _tokenElments;
            }
            Pair<TokenElement, bool> _retElem;
            do
            {
                // GetElement clears the shared StringBuilder and advances the stream by one on
                // every call, so each pass builds the window starting at the next element.
                _retElem = GetElement(source, sb);
                
                if(_retElem.ValueT != null)
                    _tokenElments.Add(_retElem.ValueT);
            
            } while (_retElem.ValueU == false);

            return _tokenElments;
        }

        //--Private Method--//
        private Pair<TokenElement, bool> GetElement(CharacterStream source, StringBuilder bld)
        {
            try
            {
                Pair<TokenElement, bool> _returnPair = new Pair<TokenElement, bool>();
                int index = source.Peek().Index;
                int readedCount = -1;
                bool isTerminated = false;

                // Example with n = 2 over "a,b" where "," is terminal: the window at a gives "a"
                // plus the identifier (2 elements, kept), at "," only the identifier (1 element,
                // dropped), and at b gives "b" plus the identifier and reaches EOF, ending the
                // run.
                for (int i = 0; i < n && !isTerminated; i++)
                {
                    // Read ahead from the current position
                    CharacterElement element = source.LookAhead(i);

                    switch (element.Attribute)
                    {
                        case CharacterAttribute.EOF:
                            // Identify of End Of File
                            bld.Append(TerminalIdentifier);
                            _returnPair.ValueU = true;
                            readedCount = i + 1;
                            isTerminated = true;
                            break;
                        case CharacterAttribute.NonTerminal:
                            bld.Append(element.Value);
                            break;
                        case CharacterAttribute.Termial:
                            bld.Append(TerminalIdentifier);
                            _returnPair.ValueU = false;
                            readedCount = i + 1;
                            isTerminated = true;
                            break;
                        default:
                            throw new InconsistencyException(string.Format("{0} is unexpected value", element.Attribute));
                    }
                }

                // -1 means n non-terminal elements were read without a stop, so the token is kept
                // and the run continues.
                if (readedCount == -1)
                {
                    _returnPair.ValueU = false;
                    _returnPair.ValueT = new TokenElement(bld.ToString(), index);
                }
                else if (readedCount == n)
                {
                    _returnPair.ValueT = new TokenElement(bld.ToString(), index);
                }
                else
                {
                    // The window was cut short by a terminal or EOF; n = 3 over "a" reaches EOF at
                    // the second element, so nothing is emitted.
                    _returnPair.ValueT = null;
                }

                return _returnPair;

            }
            catch (InvalidOperationException)
            {
                // That reported the fact that reached to the EOF

                return new Pair<TokenElement, bool>(null, true);
            }
            finally
            {
                // Clear the StringBuilder
                bld.Remove(0, bld.Length);

                // Advancing here moves the window by exactly one element whatever happened above;
                // at the last element Read throws and the position stays put.
                try
                {
                    // Step to next character
                    source.Read();
                }
                catch (InvalidOperationException)
                {
                }
            }
        }
    }
}
