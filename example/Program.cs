/*
 * Joins the command-line arguments into one string and runs it through three normalizers in turn.
 * It prints the normalized text, then builds a character stream from it and prints each token's
 * index and source, separated by a tab.
 */
using System;
using SolriLix.TextLibrary;
using SolriLix.TextLibrary.Tokenize;

namespace SolriLix.Example
{
    public class Program
    {
        //--Method--//
        public static int Main(string[] args)
        {
            // With no arguments, it writes usage to standard error and returns exit code 1; the
            // success path returns 0.
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: SolriLix.Example <text>");
                return 1;
            }

            string text = string.Join(" ", args);
            // Each normalizer receives the previous one's output, so reordering this array can
            // change the printed text.
            INormalizer[] normalizers = new INormalizer[]
            {
                new AlphaNumericNormalizer(),
                new JapaniseCharacterSetNormalizer(),
                new NfcNormalizer(),
            };
            foreach (INormalizer normalizer in normalizers)
            {
                text = normalizer.Normalize(text);
            }
            Console.WriteLine(text);

            CharacterStreamBuilder builder = new CharacterStreamBuilder(new string[] { " ", "、", "。" });
            nGramTokenizer tokenizer = new nGramTokenizer(2);
            foreach (TokenElement token in tokenizer.GetToken(builder.GetCharacterStream(text)))
            {
                Console.WriteLine("{0}\t{1}", token.Index, token.Source);
            }

            return 0;
        }
    }
}
