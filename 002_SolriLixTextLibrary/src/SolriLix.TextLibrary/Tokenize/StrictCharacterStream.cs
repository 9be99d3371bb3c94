/*
 * Forward reader over the text elements of a string that reports the end with null instead of
 * throwing; Index_ starts at -1 and marks the element last returned by Read. For "ab", Read gives
 * "a", PeekNext gives "b" without moving, Read gives "b", and later Reads give null while the
 * index stays on the last element.
 */
using System;
using System.Globalization;

namespace SolriLix.TextLibrary
{
    public class StrictCharacterStream
    {
        //--Field--//
        private StringInfo info_;
        private int Index_;

        //--Constructor--//
        public StrictCharacterStream(string source)
        {
            if (source == null)
            { 
                throw new ArgumentNullException("source");
            }

            info_ = new StringInfo(source);
            Index_ = -1;
        }

        //--Property--//
        public string Source
        {
            get
            {
                return info_.String;
            }
        }

        //--Public Method--//
        public string Read()
        {
            if (Index_ + 1 >= info_.LengthInTextElements)
            {
                return null;
            }

            string textElement;

            try
            {
                textElement = info_.SubstringByTextElements(Index_ = Index_ + 1, 1);
            }
            catch (ArgumentOutOfRangeException)
            {
                textElement = null;
            }

            return textElement;
        }

        public string Peek()
        {
            // Before the first Read the index is -1, so the substring call fails and becomes
            // InvalidOperationException; after a Read, Peek returns that same element again.
            if (Index_ >= info_.LengthInTextElements)
            {
                return null;
            }

            try
            {
                return info_.SubstringByTextElements(Index_, 1);
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new InvalidOperationException("Please read first");
            }
        }

        public string PeekNext()
        {
            if (Index_ + 1 >= info_.LengthInTextElements)
            {
                return null;
            }

            try
            {
                return info_.SubstringByTextElements(Index_ + 1, 1);
            }
            catch
            {
                return null;
            }
        }
    }
}
