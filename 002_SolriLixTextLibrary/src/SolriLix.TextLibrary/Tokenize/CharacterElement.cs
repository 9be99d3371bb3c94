/*
 * Immutable description of one text element taken from a source string: its non-negative position,
 * its attribute such as terminal, non-terminal or end of input, and its non-null string value, all
 * set only by the constructors.
 */
using System;

namespace SolriLix.TextLibrary.Tokenize
{
    public class CharacterElement
    {
        //--Method--//
        public CharacterElement(int index, CharacterAttribute attribute, string value)
        {
            if (index < 0)
            { 
                throw new ArgumentOutOfRangeException("index");
            }

            if (value == null)
            { 
                throw new ArgumentNullException("value");
            }

            Index = index;
            Attribute = attribute;
            Value = value;
        }
        
        /// <summary>
        /// Copies the three values, so validation runs again; a null source throws
        /// NullReferenceException before the body runs.
        /// </summary>
        public CharacterElement(CharacterElement source)
            : this(source.Index, source.Attribute, source.Value)
        {
        }

        //--Property--//
        public int Index
        {
            get;
            private set;
        }
        public CharacterAttribute Attribute
        {
            get;
            private set;
        }
        public string Value
        {
            get;
            private set;
        }
    }
}
