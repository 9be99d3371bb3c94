/*
 * Checks the text-element streams and the n-gram tokenizer built on them. StrictCharacterStream
 * reads a raw string one text element at a time. CharacterStreamBuilder splits text into elements
 * tagged terminal or non-terminal according to its registered set, and appends an EOF element. The
 * CharacterStream it returns can peek, look ahead and rewind, and nGramTokenizer reads such a
 * stream to emit grams that end at each terminal and at EOF.
 */
using System;
using System.Linq;
using SolriLix.TextLibrary;
using SolriLix.TextLibrary.Tokenize;
using Xunit;

namespace SolriLix.Tests
{
    public class TokenizeTests
    {
        /// <summary>
        /// Formats each token as its source text and start index, for example "cd@3".
        /// </summary>
        private static string[] Tokens(nGramTokenizer tokenizer, CharacterStream stream)
        {
            return tokenizer.GetToken(stream).Select(token => token.Source + "@" + token.Index).ToArray();
        }

        [Fact]
        public void StrictCharacterStreamReadsByTextElements()
        {
            // が and the combining U+3099 form one text element, so the stream yields two elements,
            // not three.
            var stream = new StrictCharacterStream("が\u3099x");

            // Peek returns the last element read, so it fails before the first Read, while
            // PeekNext looks at the element still to come.
            Assert.Throws<InvalidOperationException>(() => stream.Peek());
            Assert.Equal("が\u3099", stream.PeekNext());
            Assert.Equal("が\u3099", stream.Read());
            Assert.Equal("が\u3099", stream.Peek());
            Assert.Equal("x", stream.PeekNext());
            Assert.Equal("x", stream.Read());
            Assert.Null(stream.PeekNext());
            Assert.Null(stream.Read());
            Assert.Equal("が\u3099x", stream.Source);
        }

        [Fact]
        public void CharacterStreamBuilderMarksTerminalCharactersAndEndsWithEof()
        {
            var builder = new CharacterStreamBuilder(new[] { " " });
            var stream = builder.GetCharacterStream("a b");

            Assert.Equal(4, stream.Count);
            var elements = Enumerable.Range(0, 4).Select(i => stream.Read()).ToArray();
            Assert.Equal(new[] { "a", " ", "b", "EOF" }, elements.Select(e => e.Value));
            Assert.Equal(new[] { 0, 1, 2, 3 }, elements.Select(e => e.Index));
            Assert.Equal(new[] { CharacterAttribute.NonTerminal, CharacterAttribute.Termial, CharacterAttribute.NonTerminal, CharacterAttribute.EOF },
                elements.Select(e => e.Attribute).ToArray());
            // Reading past EOF throws, but Peek still returns the EOF element.
            Assert.Throws<InvalidOperationException>(() => stream.Read());
            Assert.Equal("EOF", stream.Peek().Value);
        }

        [Fact]
        public void TerminalCharactersAreRegisteredAndReleasedOneTextElementAtATime()
        {
            var builder = new CharacterStreamBuilder();

            Assert.True(builder.RegistTeminalCharacter("、"));
            Assert.False(builder.RegistTeminalCharacter("、"));
            // Because が with its mark is one element, LookAhead(2) lands on 、.
            Assert.Equal(CharacterAttribute.Termial, builder.GetCharacterStream("が\u3099、").LookAhead(2).Attribute);
            Assert.True(builder.ReleaseTerminalCharacter("、"));
            Assert.False(builder.ReleaseTerminalCharacter("、"));
            Assert.Equal(CharacterAttribute.NonTerminal, builder.GetCharacterStream("、").LookAhead(1).Attribute);

            // A terminal character must be exactly one text element. So "ab", empty text, and a
            // two-element entry in the constructor list all throw TokenException.
            var error = Assert.Throws<TokenException>(() => builder.RegistTeminalCharacter("ab"));
            Assert.Equal("ab", error.Token);
            Assert.Throws<TokenException>(() => builder.ReleaseTerminalCharacter(""));
            Assert.Throws<TokenException>(() => new CharacterStreamBuilder(new[] { "xy" }));
            Assert.Throws<ArgumentNullException>(() => builder.RegistTeminalCharacter(null));
            Assert.Throws<ArgumentNullException>(() => builder.GetCharacterStream(null));
        }

        [Fact]
        public void CharacterStreamLooksAheadAndRewinds()
        {
            var stream = new CharacterStreamBuilder().GetCharacterStream("abc");

            Assert.False(stream.Rewind());
            // LookAhead(1) is the next unread element, so from the start LookAhead(2) is b. After
            // a and b are read, LookAhead(2) is EOF and LookAhead(3) runs past it.
            Assert.Equal("b", stream.LookAhead(2).Value);
            stream.Read();
            stream.Read();
            Assert.Equal("b", stream.Peek().Value);
            Assert.Equal("EOF", stream.LookAhead(2).Value);
            Assert.Throws<InvalidOperationException>(() => stream.LookAhead(3));
            Assert.Throws<ArgumentOutOfRangeException>(() => stream.LookAhead(-1));
            // Rewind steps back one element. Once the current element is the first one, it returns
            // false and the position stays where it is.
            Assert.True(stream.Rewind());
            Assert.Equal("a", stream.Peek().Value);
            Assert.False(stream.Rewind());
            Assert.Equal("a", stream.Peek().Value);
        }

        [Fact]
        public void nGramTokenizerClosesGramsAtTerminalsAndTheEnd()
        {
            var builder = new CharacterStreamBuilder(new[] { " " });

            // Terminals are skipped and split the text into runs, so "ab cde" gives grams starting
            // at 0 and at 3. The last gram of each run is that run's final n-1 characters plus the
            // padding string, which is "$" when one is given.
            Assert.Equal(new[] { "ab@0", "bຠ@1", "cd@3", "de@4", "eຠ@5" },
                Tokens(new nGramTokenizer(2), builder.GetCharacterStream("ab cde")));
            Assert.Equal(new[] { "abc@0", "bcd@1", "cd$@2", "efg@5", "fg$@6" },
                Tokens(new nGramTokenizer(3, "$"), builder.GetCharacterStream("abcd efg")));
        }

        [Fact]
        public void nGramTokenizerRejectsBadArgumentsAndEmptyStreams()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new nGramTokenizer(0));
            Assert.Throws<ArgumentNullException>(() => new nGramTokenizer(1, null));
            // The null check runs when GetToken is called, before any enumeration; a stream built
            // from an empty list, with no EOF element, gives no tokens.
            Assert.Throws<ArgumentNullException>(() => new nGramTokenizer(1).GetToken(null));
            Assert.Empty(new nGramTokenizer(2).GetToken(new CharacterStream(new System.Collections.Generic.List<CharacterElement>())));
        }
    }
}
