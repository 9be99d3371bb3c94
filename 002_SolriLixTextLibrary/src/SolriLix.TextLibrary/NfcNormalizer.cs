/*
 * Brings text to Unicode Normalization Form C via string.Normalize, whose default form is C, and
 * rejects null input with ArgumentNullException.
 */
using System;

namespace SolriLix.TextLibrary
{
    public class NfcNormalizer : INormalizer
    {
        //--Constructor--//
        public NfcNormalizer()
        {
        }

        public string Normalize(string source)
        {
            if (source == null)
            { 
                throw new ArgumentNullException("source");
            }

            return source.Normalize();
        }
    }
}
