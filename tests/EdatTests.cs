/*
 * Checks edat.Loader in four cases. The info text mentions the d3 category, and d3/e01.txt reads
 * the same from the embedded zip and from a folder written by WriteResourceFiles. That call
 * creates missing nested folders and keeps each resource's name, and an unknown category throws a
 * plain Exception with the message "res none.".
 */
using System;
using System.IO;
using edat;
using Xunit;

namespace D3ConverterTool.Tests
{
    public class EdatTests
    {
        static string ReadEntry(Loader loader)
        {
            string text = new StreamReader(loader.GetErrhisStream("d3", "e01.txt")).ReadToEnd();
            loader.CloseStream();
            return text;
        }

        [Fact]
        public void InfoTextNamesTheCategory()
        {
            Assert.Contains("d3", new StreamReader(new Loader().GetInfoTextStream()).ReadToEnd());
        }

        [Fact]
        public void EntryIsReadFromTheEmbeddedZipAndFromAFolder()
        {
            string dir = Path.Combine(TestFiles.NewDir(), "res");

            string embedded = ReadEntry(new Loader());
            // A separate Loader writes the folder, and another new Loader reads it, so the second
            // read depends only on the files on disk.
            new Loader().WriteResourceFiles(dir);

            Assert.StartsWith("E01", embedded);
            Assert.Equal(embedded, ReadEntry(new Loader(dir)));
        }

        [Fact]
        public void WriteResourceFilesCreatesTheFolderWithFilesUnderTheirOwnNames()
        {
            string dir = Path.Combine(TestFiles.NewDir(), "new", "res");

            new Loader().WriteResourceFiles(dir);

            Assert.True(File.Exists(Path.Combine(dir, "ehis_res_info.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "d3.zip")));
        }

        [Fact]
        public void UnknownResourceThrows()
        {
            Exception e = Assert.Throws<Exception>(() => new Loader().GetErrhisStream("none", "e01.txt"));
            Assert.Equal("res none.", e.Message);
        }
    }
}
