/*
 * Test helpers that give each call a unique temp folder and write input in the on-disk form.
 * WriteEncoded runs the plain bytes through DecodeType3Data before saving. WriteText joins the
 * lines with CRLF, ends with one more CRLF, and encodes as Shift_JIS.
 */
using System;
using System.IO;
using System.Text;
using D3Converter.RW;

namespace D3ConverterTool.Tests
{
    /// <summary>Writes input files in their own encoding (DecodeType3Data is its own inverse).</summary>
    static class TestFiles
    {
        public static readonly Encoding ShiftJis = Encoding.GetEncoding("Shift_JIS");

        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "d3test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void WriteEncoded(string path, byte[] plain)
        {
            // Creates nested folders such as type3\table before writing.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new FileRW().DecodeType3Data(plain));
        }

        public static void WriteText(string path, params string[] lines)
        {
            WriteEncoded(path, ShiftJis.GetBytes(string.Join("\r\n", lines) + "\r\n"));
        }
    }
}
