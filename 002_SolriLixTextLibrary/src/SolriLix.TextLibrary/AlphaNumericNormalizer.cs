/*
 * Folds full-width digits, full-width Latin letters and full-width punctuation, the ideographic
 * space, curly quotes and a horizontal bar to ASCII forms, and maps every lowercase Latin letter,
 * full-width or ASCII, to ASCII uppercase. The table is one static dictionary filled by the static
 * constructor and shared by all instances, so the static Add and Remove change what every later
 * Normalize call produces. Normalize walks the input one text element at a time through
 * StrictCharacterStream, appends the mapped character when the whole element is a key, and
 * otherwise appends the element unchanged.
 */
using System.Collections.Generic;
using System.Text;
using SolriLix.CommonLibrary;

namespace SolriLix.TextLibrary
{
    /// <summary>
    /// Instances hold no state of their own; each one reads the shared static table, so no instance
    /// can carry a mapping of its own.
    /// </summary>
    public class AlphaNumericNormalizer : INormalizer
    {
        //--Field--//
        private static Dictionary<string, char> ConversionDictionaly;

        //--Constructor--//
        static AlphaNumericNormalizer()
        {
            // Keys are strings because Normalize looks up whole text elements; an element of
            // several chars, such as a letter followed by a combining mark, matches no single-char
            // key and is copied through. Dictionary.Add throws on a duplicate key, so a repeated
            // entry here would make the type initializer fail and every use of the class throw.
            ConversionDictionaly = new Dictionary<string, char>();
            ConversionDictionaly.Add("\u3000",' ');            
            ConversionDictionaly.Add("！",'!');            
            ConversionDictionaly.Add("“",'"');
            ConversionDictionaly.Add("”",'"');
            ConversionDictionaly.Add("＃",'#');
            ConversionDictionaly.Add("＄",'$');
            ConversionDictionaly.Add("％",'%');
            ConversionDictionaly.Add("＆",'&');
            ConversionDictionaly.Add("’",'\'');
            ConversionDictionaly.Add("‘",'\'');
            ConversionDictionaly.Add("（",'(');
            ConversionDictionaly.Add("）",')');
            ConversionDictionaly.Add("＊",'*');
            ConversionDictionaly.Add("＋",'+');
            ConversionDictionaly.Add("，",',');
            ConversionDictionaly.Add("―",'-');
            ConversionDictionaly.Add("．",'.');
            ConversionDictionaly.Add("／",'/');
            ConversionDictionaly.Add("０",'0');
            ConversionDictionaly.Add("１",'1');
            ConversionDictionaly.Add("２",'2');
            ConversionDictionaly.Add("３",'3');
            ConversionDictionaly.Add("４",'4');
            ConversionDictionaly.Add("５",'5');
            ConversionDictionaly.Add("６",'6');
            ConversionDictionaly.Add("７",'7');
            ConversionDictionaly.Add("８",'8');
            ConversionDictionaly.Add("９",'9');
            ConversionDictionaly.Add("：",':');            
            ConversionDictionaly.Add("；",';');            
            ConversionDictionaly.Add("＜",'<');
            ConversionDictionaly.Add("＝",'=');
            ConversionDictionaly.Add("＞",'>');
            ConversionDictionaly.Add("？",'?');
            ConversionDictionaly.Add("＠",'@');
            ConversionDictionaly.Add("Ａ",'A');
            ConversionDictionaly.Add("Ｂ",'B');
            ConversionDictionaly.Add("Ｃ",'C');
            ConversionDictionaly.Add("Ｄ",'D');
            ConversionDictionaly.Add("Ｅ",'E');
            ConversionDictionaly.Add("Ｆ",'F');
            ConversionDictionaly.Add("Ｇ",'G');
            ConversionDictionaly.Add("Ｈ",'H');
            ConversionDictionaly.Add("Ｉ",'I');
            ConversionDictionaly.Add("Ｊ",'J');
            ConversionDictionaly.Add("Ｋ",'K');
            ConversionDictionaly.Add("Ｌ",'L');
            ConversionDictionaly.Add("Ｍ",'M');
            ConversionDictionaly.Add("Ｎ",'N');
            ConversionDictionaly.Add("Ｏ",'O');
            ConversionDictionaly.Add("Ｐ",'P');
            ConversionDictionaly.Add("Ｑ",'Q');
            ConversionDictionaly.Add("Ｒ",'R');
            ConversionDictionaly.Add("Ｓ",'S');
            ConversionDictionaly.Add("Ｔ",'T');
            ConversionDictionaly.Add("Ｕ",'U');
            ConversionDictionaly.Add("Ｖ",'V');
            ConversionDictionaly.Add("Ｗ",'W');
            ConversionDictionaly.Add("Ｘ",'X');
            ConversionDictionaly.Add("Ｙ",'Y');
            ConversionDictionaly.Add("Ｚ",'Z');
            // Full-width lowercase letters go straight to ASCII uppercase, so 'ａ' and 'Ａ'
            // normalize alike.
            ConversionDictionaly.Add("ａ",'A');
            ConversionDictionaly.Add("ｂ",'B');
            ConversionDictionaly.Add("ｃ",'C');
            ConversionDictionaly.Add("ｄ",'D');
            ConversionDictionaly.Add("ｅ",'E');
            ConversionDictionaly.Add("ｆ",'F');
            ConversionDictionaly.Add("ｇ",'G');
            ConversionDictionaly.Add("ｈ",'H');
            ConversionDictionaly.Add("ｉ",'I');
            ConversionDictionaly.Add("ｊ",'J');
            ConversionDictionaly.Add("ｋ",'K');
            ConversionDictionaly.Add("ｌ",'L');
            ConversionDictionaly.Add("ｍ",'M');
            ConversionDictionaly.Add("ｎ",'N');
            ConversionDictionaly.Add("ｏ",'O');
            ConversionDictionaly.Add("ｐ",'P');
            ConversionDictionaly.Add("ｑ",'Q');
            ConversionDictionaly.Add("ｒ",'R');
            ConversionDictionaly.Add("ｓ",'S');
            ConversionDictionaly.Add("ｔ",'T');
            ConversionDictionaly.Add("ｕ",'U');
            ConversionDictionaly.Add("ｖ",'V');
            ConversionDictionaly.Add("ｗ",'W');
            ConversionDictionaly.Add("ｘ",'X');
            ConversionDictionaly.Add("ｙ",'Y');
            ConversionDictionaly.Add("ｚ",'Z');
            // Plain ASCII lowercase is folded too, so a lone a-z element comes out uppercase;
            // ASCII uppercase has no entry and passes through unchanged.
            ConversionDictionaly.Add("a", 'A');
            ConversionDictionaly.Add("b", 'B');
            ConversionDictionaly.Add("c", 'C');
            ConversionDictionaly.Add("d", 'D');
            ConversionDictionaly.Add("e", 'E');
            ConversionDictionaly.Add("f", 'F');
            ConversionDictionaly.Add("g", 'G');
            ConversionDictionaly.Add("h", 'H');
            ConversionDictionaly.Add("i", 'I');
            ConversionDictionaly.Add("j", 'J');
            ConversionDictionaly.Add("k", 'K');
            ConversionDictionaly.Add("l", 'L');
            ConversionDictionaly.Add("m", 'M');
            ConversionDictionaly.Add("n", 'N');
            ConversionDictionaly.Add("o", 'O');
            ConversionDictionaly.Add("p", 'P');
            ConversionDictionaly.Add("q", 'Q');
            ConversionDictionaly.Add("r", 'R');
            ConversionDictionaly.Add("s", 'S');
            ConversionDictionaly.Add("t", 'T');
            ConversionDictionaly.Add("u", 'U');
            ConversionDictionaly.Add("v", 'V');
            ConversionDictionaly.Add("w", 'W');
            ConversionDictionaly.Add("x", 'X');
            ConversionDictionaly.Add("y", 'Y');
            ConversionDictionaly.Add("z", 'Z');            
            ConversionDictionaly.Add("［",'[');            
            // The full-width yen sign maps to a backslash.
            ConversionDictionaly.Add("￥",'\\');
            ConversionDictionaly.Add("］",']');            
            ConversionDictionaly.Add("＾",'^');
            ConversionDictionaly.Add("＿",'_');
            ConversionDictionaly.Add("｀",'`');
            ConversionDictionaly.Add("｛",'{');
            ConversionDictionaly.Add("｜",'|');
            ConversionDictionaly.Add("｝",'}');
            ConversionDictionaly.Add("～",'~');
        }
        
        //--PublicMethod--//
        public static bool ContainCharacter(string item)
        {
            // Lookup is by exact string; a null item makes the dictionary throw
            // ArgumentNullException.
            return ConversionDictionaly.ContainsKey(item);
        }

        public static Triple<bool, string, char> GetConversionElement(string item)
        {
            // The flag must be checked rather than the char: "ｂ" gives (true, "ｂ", 'B'), while an
            // unmapped item gives (false, item, '\0').
            if (ContainCharacter(item))
            {
                return new Triple<bool,string,char>(true, item, ConversionDictionaly[item]);
            }
            else
            {
                return new Triple<bool,string,char>(false, item, '\0');
            }
        }        

        public static void Add(string source, char destination)
        {
            // Changes the shared table for every instance; a source already present throws
            // ArgumentException and a null source throws ArgumentNullException, leaving the table
            // unchanged.
            ConversionDictionaly.Add(source, destination);
        }

        public static bool Remove(string source)
        {
            // Returns false when the source had no entry; removing a built-in entry makes
            // Normalize keep that character from then on.
            return ConversionDictionaly.Remove(source);
        }

        //--PublicMethod--//
        public string Normalize(string Source)
        {
            StringBuilder normalizedStr = new StringBuilder();
            // The stream throws ArgumentNullException for a null Source; an empty Source yields no
            // elements and an empty result.
            StrictCharacterStream stream = new StrictCharacterStream(Source);

            string item = null;
            // Read returns null once all text elements are consumed, which ends the loop.
            while((item = stream.Read()) != null)
            {
                // Example: "ａb１!" splits into ａ, b, １, ! and becomes "AB1!", the ASCII "!" having
                // no entry of its own.
                if (ConversionDictionaly.ContainsKey(item))
                {
                    normalizedStr.Append(ConversionDictionaly[item]);
                }
                else
                {
                    // Unmapped elements are appended whole, keeping multi-char elements such as
                    // surrogate pairs intact.
                    normalizedStr.Append(item);
                }
            }

            return normalizedStr.ToString();
        }
    }
}
