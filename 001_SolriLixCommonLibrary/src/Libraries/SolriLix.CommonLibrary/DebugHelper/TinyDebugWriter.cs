/*
 * Thin wrappers over Console.WriteLine, one per common value type, for debug tracing. Each is
 * marked [Conditional("DEBUG")], so calls to it, including evaluation of their arguments, are left
 * out of builds that do not define DEBUG. Output goes through Console.WriteLine to standard
 * output. The char[], object and string overloads print a fixed notice in place of a null value,
 * and the format overload reports a bad format string instead of throwing.
 */
using System;
using System.Diagnostics;

namespace SolriLix.CommonLibrary.DebugHelper
{
    /// <summary>デバッグコンソールへのログ出力用簡易モジュール。
    /// リリースビルド時には対象式がコンパイルから外される。</summary>
    /// <remarks>デバッグ時、「.vshost.exe.config」へ下記を設定すると highperformance なコンソールを時間を使えるでしょう。
    /// &lt;configuration&gt;
    ///   &lt;system.diagnostics&gt;
    ///     &lt;trace autoflush="false" indentsize="4"&gt;
    ///       &lt;listeners&gt;
    ///         &lt;add name="myListener&quot; type="System.Diagnostics.ConsoleTraceListener"/&gt;
    ///         &lt;remove name="Default&quot;/&gt;
    ///         &lt;add name="highperfListener&quot; type="System.Diagnostics.TextWriterTraceListener&quot; initializeData="CONOUT$"/&gt;
    ///         &lt;!--&lt;add name="PersistentListener&quot; type="System.Diagnostics.TextWriterTraceListener&quot; initializeData="FileSystem.log"/&gt;-->
    ///       &lt;/listeners&gt;
    ///       &lt;!--&lt;filter type="System.Diagnostics.SourceFilter&quot; initializeData="TinyDebugWriter/&gt;-->
    ///     &lt;/trace&gt;
    ///   &lt;/system.diagnostics&gt;
    /// &lt;/configuration&gt;</remarks>
    public static class TinyDebugWriter
    {
        #region Implement String Function
        /// <summary>書式化済みのデータを、改行を付けてデバッグコンソールへ書き込みます。</summary>
        [Conditional("DEBUG")]
        public static void WriteLine()
        {
            Console.WriteLine();
        }

        /// <summary>指定したブール値を、改行付きでデバッグコンソールへ書き込みます。</summary>
        /// <param name="value">書き込むブール値。</param>
        [Conditional("DEBUG")]
        public static void WriteLine(bool value)
        {
            Console.WriteLine(value);
        }

        /// <summary>指定した Unicode 文字を、改行付きでデバッグコンソールへ書き込みます。</summary>
        /// <param name="value">書き込む Unicode 文字。</param>
        [Conditional("DEBUG")]
        public static void WriteLine(char value)
        {
            Console.WriteLine(value);
        }

        /// <summary>Unicode 文字の配列を、改行付きでデバッグコンソールへ書き込みます。</summary>
        /// <param name="value">書き込む Unicode 文字の配列。</param>
        [Conditional("DEBUG")]
        public static void WriteLine(char[] value)
        {
            // A null array prints a notice instead of its contents.
            if (value == null)
            {
                Console.WriteLine("char[] value is null");
            }
            else
            {
                Console.WriteLine(value);
            }
        }

        /// <summary>指定した 10 進値を、改行付きでデバッグコンソールへ書き込みます。</summary>
        /// <param name="value">書き込む 10 進値。</param>
        [Conditional("DEBUG")]
        public static void WriteLine(decimal value)
        {
            Console.WriteLine(value);
        }

        [Conditional("DEBUG")]
        public static void WriteLine(double value)
        {
            Console.WriteLine(value);
        }

        [Conditional("DEBUG")]
        public static void WriteLine(int value)
        {
            Console.WriteLine(value);
        }

        [Conditional("DEBUG")]
        public static void WriteLine(long value)
        {
            Console.WriteLine(value);
        }

        [Conditional("DEBUG")]
        public static void WriteLine(object value)
        {
            // A null value is printed as a notice, so the empty case is visible in the output.
            if (value == null)
            {
                Console.WriteLine("object is null");
            }
            else
            {
                Console.WriteLine(value);
            }
        }

        [Conditional("DEBUG")]
        public static void WriteLine(float value)
        {
            Console.WriteLine(value);
        }

        [Conditional("DEBUG")]
        public static void WriteLine(string value)
        {
            if (value == null)
            {
                Console.WriteLine("string is null");
            }
            else
            {
                Console.WriteLine(value);
            }
        }


        [Conditional("DEBUG")]
        public static void WriteLine(uint value)
        {
            Console.WriteLine(value);
        }

        [Conditional("DEBUG")]
        public static void WriteLine(ulong value)
        {
            Console.WriteLine(value);
        }

        /// <summary>
        /// Used for any call that passes a format string followed by arguments.
        /// </summary>
        [Conditional("DEBUG")]
        public static void WriteLine(string format, params object[] arg)
        {
            // A null format prints a notice and returns without formatting.
            if (format == null)
            {
                Console.WriteLine("format is null");
                return;
            }
            // A null argument array is reported, and formatting is still attempted afterwards.
            if (arg == null)
            {
                Console.WriteLine("arg is null");
            }
            // A FormatException, such as "{1}" with a single argument, is turned into a notice
            // instead of propagating.
            try
            {
                Console.WriteLine(format, arg);
            }
            catch (FormatException)
            {
                Console.WriteLine("format is invalid.");
            }
        }
        #endregion
    }
}
