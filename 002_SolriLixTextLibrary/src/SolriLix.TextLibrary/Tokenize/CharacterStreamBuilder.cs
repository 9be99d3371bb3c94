/*
 * Turns a string into a CharacterStream of text elements, tagging each as terminal when it is in
 * the registered set and as non-terminal otherwise, and closing the list with an EOF element. The
 * set starts from the constructor's collection or empty and can be grown or shrunk between calls;
 * every entry must be exactly one text element, or TokenException is thrown. Info_ is one
 * StringInfo reused to measure each candidate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SolriLix.TextLibrary.Tokenize
{
    public class CharacterStreamBuilder
    {
        //--Field--//
        private StringInfo Info_;
        private HashSet<string> TerminalCharSet_;

        //--Constructor--//
        private CharacterStreamBuilder(IEnumerable<string> terminalCharacters, bool isCheckNull)
        {
            Info_ = new StringInfo();
            TerminalCharSet_ = new HashSet<string>();

            try
            {
                // A null collection makes foreach throw NullReferenceException, which becomes
                // ArgumentNullException for the one-argument constructor and is swallowed for the
                // parameterless one, leaving the set empty.
                foreach (string element in terminalCharacters)
                {
                    // Example: "e" plus a combining accent is one text element and is accepted,
                    // "ab" is two and throws TokenException, and an empty string counts as zero
                    // and also throws.
                    Info_.String = element;

                    if (Info_.LengthInTextElements == 1)
                    {
                        TerminalCharSet_.Add(element);
                    }
                    else
                    {
                        throw new TokenException(
                            element,
                            "{0} is invalid token.", 
                            element
                            );
                    }
                }
            }
            catch (NullReferenceException)
            {
                if (isCheckNull)
                { 
                    throw new ArgumentNullException("terminalCharacters");
                }
            }
            catch (ArgumentNullException)
            {
                // Required to distinguish argumentNullException that 
                // is occured by this constructor access from Add method.
                throw new NullReferenceException("Specified terminal character collection include null elemnt");
            }
                
        }

        public CharacterStreamBuilder(IEnumerable<string> terminalCharacters)
            : this(terminalCharacters, true)
        {
        }

        /// <summary>
        /// Starts with an empty terminal set; terminals can then be added with
        /// RegistTeminalCharacter.
        /// </summary>
        public CharacterStreamBuilder()
            : this(null, false)
        {
        }

        //--Method--//
        public bool RegistTeminalCharacter(string terminalCharacter)
        { 
            // Returns true only when the terminal was newly added, false when it was already
            // registered; null is reported as ArgumentNullException named terminalCharacter, and
            // anything not exactly one text element throws TokenException without changing the
            // set.
            bool _ret = false;

            try
            {
                Info_.String = terminalCharacter;

                if (Info_.LengthInTextElements != 1)
                {
                    throw new TokenException(
                        terminalCharacter,
                        "{0} is invalid token.",
                        terminalCharacter
                        );
                }

                _ret = TerminalCharSet_.Add(terminalCharacter);
            }
            catch (ArgumentNullException)
            { 
                throw new ArgumentNullException("terminalCharacter");
            }

            return _ret;
        }

        public bool ReleaseTerminalCharacter(string terminalCharacter)
        {
            // Mirrors registration: true only when the terminal was present and removed, with the
            // same null and one-text-element checks first.
            bool _ret = false;

            try
            {
                Info_.String = terminalCharacter;

                if (Info_.LengthInTextElements != 1)
                {
                    throw new TokenException(
                        terminalCharacter,
                        "{0} is invalid token.",
                        terminalCharacter
                        );
                }

                _ret = TerminalCharSet_.Remove(terminalCharacter);
            }
            catch (ArgumentNullException)
            {
                throw new ArgumentNullException("terminalCharacter");
            }

            return _ret;
        }

        public CharacterStream GetCharacterStream(string source)
        {
            try
            {
                List<CharacterElement> _characterList = new List<CharacterElement>();

                // Straighten it up the src elments by using the TextElementEnumerator
                TextElementEnumerator _tlm = StringInfo.GetTextElementEnumerator(source);
                // ElementIndex is the char offset in source, not the ordinal; with "," registered,
                // "ab,c" gives a@0, b@1, ","@2 as terminal, c@3, then EOF@4.
                while (_tlm.MoveNext() == true)
                {
                    if (TerminalCharSet_.Contains((string)_tlm.Current) == true)
                    {
                        _characterList.Add(new CharacterElement(_tlm.ElementIndex, CharacterAttribute.Termial, (string)_tlm.Current));
                    }
                    else
                    {
                        _characterList.Add(new CharacterElement(_tlm.ElementIndex, CharacterAttribute.NonTerminal, (string)_tlm.Current));
                    }
                }

                // The EOF element is always appended, so an empty source yields a one-element
                // stream whose EOF index is source.Length, here 0.
                _characterList.Add(new CharacterElement(source.Length, CharacterAttribute.EOF, "EOF"));

                return new CharacterStream(_characterList);
            }
            catch (ArgumentNullException)
            { 
                // A null source makes the enumerator factory throw; it is rethrown with the
                // parameter name source.
                throw new ArgumentNullException("source");
            }
        }
    }
}
