/*
 * Cursor over a list of CharacterElement items that starts at position -1, one step before the
 * first element. Read advances and returns the new current element, Peek returns the current one,
 * LookAhead(n) returns the element n steps past it, and Rewind steps back. Peek and LookAhead
 * expect at least one Read first, since at -1 they index outside the list.
 */
using System;
using System.Collections.Generic;

namespace SolriLix.TextLibrary.Tokenize
{
    public class CharacterStream
    {
        //--Field--//
        private int CurrentPosition_;
        private IList<CharacterElement> ElementList_;

        //--Constructor--//
        public CharacterStream(IList<CharacterElement> source, bool requireCopy)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // With copying, each element is cloned into a new list so later changes to the
            // caller's list do not reach the stream; without it the stream reads the caller's list
            // directly.
            if (requireCopy)
            {
                // Deep copy
                ElementList_ = new List<CharacterElement>();

                for (int i = 0; i < source.Count; i++)
                {
                    ElementList_.Add(new CharacterElement(source[i]));
                }
            }
            else
            {
                ElementList_ = source;
            }

            CurrentPosition_ = -1;
        }

        /// <summary>
        /// Shares the given list without copying.
        /// </summary>
        public CharacterStream(List<CharacterElement> source)
            : this(source, false)
        {
            // nop
        }

        public int Count
        { 
            get
            { 
                return ElementList_.Count;
            }
        }

        //--Method--//
        public CharacterElement Read()
        {
            // Past the last element the position is restored before throwing, so the stream stays
            // on the last element.
            if ((CurrentPosition_= CurrentPosition_ + 1) >= Count)
            {
                CurrentPosition_--;
                throw new InvalidOperationException("Trying to read over the EOF");
            }

            return ElementList_[CurrentPosition_];
        }

        public CharacterElement Peek()
        {
            if (CurrentPosition_ >= Count)
            {
                throw new InvalidOperationException("Trying to read over the EOF");
            }

            return ElementList_[CurrentPosition_];
        }

        public CharacterElement LookAhead(int n)
        {
            if (n < 0)
            { 
                throw new ArgumentOutOfRangeException("n is negative value");
            }

            // LookAhead(0) is the current element; at position 1 with Count 3, LookAhead(1)
            // returns item 2 and LookAhead(2) throws.
            if(CurrentPosition_ +n >= Count)
            {
                throw new InvalidOperationException("Trying to read over the EOF");
            }

            return ElementList_[CurrentPosition_ + n];
        }

        public bool Rewind()
        {
            if (CurrentPosition_ == -1)
            {
                return false;
            }

            // Rewind never returns to -1 once something was read: at position 0 it steps to -1,
            // undoes that and reports false.
            if ((CurrentPosition_ = CurrentPosition_ - 1) < 0)
            {
                CurrentPosition_++;
                return false;
            }

            return true;
        }
    }
}
