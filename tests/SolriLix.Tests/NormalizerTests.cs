/*
 * Checks text normalizers behind INormalizer. One maps full-width alphanumerics to upper-case
 * ASCII through a static table that can be edited. One applies Unicode NFC composition, and one
 * turns kana into full-width katakana with voicing marks joined. All of them reject null input.
 */
using System;
using SolriLix.TextLibrary;
using Xunit;

namespace SolriLix.Tests
{
    public class NormalizerTests
    {
        [Fact]
        public void AlphaNumericNormalizerTurnsFullWidthIntoUpperCaseAscii()
        {
            INormalizer normalizer = new AlphaNumericNormalizer();

            // Full-width letters, digits, the full-width space and the full-width ! map to ASCII,
            // and the plain lower-case abc is upper-cased as well.
            Assert.Equal("HELLO WORLD! ABC 123", normalizer.Normalize("Ｈｅｌｌｏ　ｗｏｒｌｄ！ abc １２３"));
            Assert.Throws<ArgumentNullException>(() => normalizer.Normalize(null));
        }

        [Fact]
        public void AlphaNumericNormalizerTableAnswersAndChanges()
        {
            var found = AlphaNumericNormalizer.GetConversionElement("ａ");
            // The lookup returns a triple: whether the text is in the table, the text itself, and
            // the mapped char, which is '\0' when the text is missing.
            Assert.Equal(new object[] { true, "ａ", 'A' }, new object[] { found.ValueT, found.ValueU, found.ValueV });
            var missing = AlphaNumericNormalizer.GetConversionElement("あ");
            Assert.Equal(new object[] { false, "あ", '\0' }, new object[] { missing.ValueT, missing.ValueU, missing.ValueV });

            // The table is static, so the new entry also shows in a fresh instance; the finally
            // removes it so later tests see the default table. The mapped 'a' stays lower-case in
            // the output.
            AlphaNumericNormalizer.Add("あ", 'a');
            try
            {
                Assert.True(AlphaNumericNormalizer.ContainCharacter("あ"));
                Assert.Equal("a1", new AlphaNumericNormalizer().Normalize("あ1"));
            }
            finally
            {
                Assert.True(AlphaNumericNormalizer.Remove("あ"));
            }
            Assert.False(AlphaNumericNormalizer.ContainCharacter("あ"));
            Assert.False(AlphaNumericNormalizer.Remove("あ"));
        }

        [Fact]
        public void NfcNormalizerComposes()
        {
            INormalizer normalizer = new NfcNormalizer();

            // An e followed by a combining acute accent composes into the single code point
            // U+00E9.
            Assert.Equal("\u00e9", normalizer.Normalize("e\u0301"));
            Assert.Throws<ArgumentNullException>(() => normalizer.Normalize(null));
        }

        [Fact]
        public void JapaniseCharacterSetNormalizerTurnsKanaIntoFullWidthKatakana()
        {
            INormalizer normalizer = new JapaniseCharacterSetNormalizer();

            Assert.Equal("ヒラガナ ガギパピ ガ ヴ", normalizer.Normalize("ひらがな ｶﾞｷﾞﾊﾟﾋﾟ カ゛ ｳﾞ"));
        }

        [Fact]
        public void JapaniseCharacterSetNormalizerJoinsSoundMarksOnlyWhereTheyFit()
        {
            INormalizer normalizer = new JapaniseCharacterSetNormalizer();

            // Both full-width and half-width sound marks join a kana that can take them, and
            // hiragana は with its mark becomes katakana パ.
            Assert.Equal("ガパヴ", normalizer.Normalize("カ゛は゜ｳﾞ"));
            // ア takes no voicing mark and カ takes no semi-voiced mark, so those marks stay as
            // separate full-width characters; Latin letters and kanji pass through unchanged.
            Assert.Equal("ア゛カ゜カ", normalizer.Normalize("ｱﾞカ゜ｶ"));
            Assert.Equal("ABC 漢字", normalizer.Normalize("ABC 漢字"));
            Assert.Throws<ArgumentNullException>(() => normalizer.Normalize(null));
        }
    }
}
