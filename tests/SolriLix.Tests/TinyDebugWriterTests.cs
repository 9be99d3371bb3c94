/*
 * Checks that a console debug writer prints a message instead of throwing on null values or a bad
 * format. Capture swaps Console.Out for a StringWriter and restores it in a finally, even if the
 * write throws. It also turns Environment.NewLine into "\n" so the expected strings match on any
 * platform.
 */
using System;
using System.IO;
using SolriLix.CommonLibrary.DebugHelper;
using Xunit;

namespace SolriLix.Tests
{
    public class TinyDebugWriterTests
    {
        private static string Capture(Action write)
        {
            var original = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                write();
            }
            finally
            {
                Console.SetOut(original);
            }
            return writer.ToString().Replace(Environment.NewLine, "\n");
        }

        [Fact]
        public void NullValuesAndBadFormatsPrintAMessage()
        {
            Assert.Equal("object is null\nstring is null\nchar[] value is null\n", Capture(() =>
            {
                TinyDebugWriter.WriteLine((object)null);
                TinyDebugWriter.WriteLine((string)null);
                TinyDebugWriter.WriteLine((char[])null);
            }));
            // "{0" is an unclosed placeholder, and the writer prints a message in place of a
            // format exception.
            Assert.Equal("format is invalid.\n", Capture(() => TinyDebugWriter.WriteLine("{0", 1)));
            Assert.Equal("a 1\n", Capture(() => TinyDebugWriter.WriteLine("a {0}", 1)));
        }

        [Fact]
        public void NullFormatPrintsFormatIsNullAndDoesNotThrow()
        {
            Assert.Equal("format is null\n", Capture(() => TinyDebugWriter.WriteLine(null, 1)));
        }
    }
}
