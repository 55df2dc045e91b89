/*
 * Checks LoadKishuTableFile and MmgKtblGet. The .ktb table named in type3.set is loaded from
 * type3Path\table, or from type3Path itself when there is no table folder. Only [data] rows with
 * valid names and lengths are kept, and the call returns false when the named table is missing.
 */
using System.IO;
using D3Converter.D3;
using DataTable;
using Xunit;

namespace D3ConverterTool.Tests
{
    public class LoadKishuInfoTests
    {
        /// <summary>
        /// Writes a one-line type3.set naming tableFile and loads it, so LoadKishuTableFile knows
        /// which table file to read.
        /// </summary>
        static D3Command CommandFor(string type3Path, string tableFile)
        {
            var cmd = new D3Command();
            cmd.type3Path = type3Path;
            TestFiles.WriteText(Path.Combine(type3Path, "type3.set"), "DO,Name," + tableFile + ",0000000000000001");
            Assert.True(new LoadType3().LoadType3SetteiTableFile(cmd.SetteiList, cmd.type3Path));
            return cmd;
        }

        [Fact]
        public void KeepsDataRowsWithShortNamesAndLengthsUpTo256()
        {
            string dir = TestFiles.NewDir();
            D3Command cmd = CommandFor(dir, "Kishu01.ktb");
            // Only the [data] rows survive. Address names of 8 characters pass and 9 are dropped,
            // and lengths 0 and 257 are dropped while 256 is kept.
            TestFiles.WriteText(Path.Combine(dir, "table", "Kishu01.ktb"),
                "[report]", "R1,4", "[data]", "; comment", "A7,8", "12345678,1", "123456789,4", "B1,0", "B2,257", "B3,256", "[exist]", "X1,2");
            var kishu = new LoadKishuInfo();

            Assert.True(kishu.LoadKishuTableFile(cmd));

            KishuInfoTable table;
            // The name is looked up in a different case than the file, and the lookup still
            // succeeds. A name not loaded returns false.
            Assert.True(kishu.MmgKtblGet("KISHU01.KTB", out table));
            Assert.Equal(new[] { "A7:8", "12345678:1", "B3:256" },
                table.Data.ConvertAll(d => d.AdrName + ":" + d.Len).ToArray());
            Assert.False(kishu.MmgKtblGet("other.ktb", out table));
        }

        [Fact]
        public void ReadsTablesFromTheType3FolderWhenItHasNoTableFolder()
        {
            string dir = TestFiles.NewDir();
            D3Command cmd = CommandFor(dir, "kishu01.ktb");
            TestFiles.WriteText(Path.Combine(dir, "kishu01.ktb"), "[data]", "A7,8");
            var kishu = new LoadKishuInfo();

            Assert.True(kishu.LoadKishuTableFile(cmd));

            KishuInfoTable table;
            Assert.True(kishu.MmgKtblGet("kishu01.ktb", out table));
            Assert.Equal("A7", Assert.Single(table.Data).AdrName);
        }

        [Fact]
        public void MissingTableGivesFalse()
        {
            string dir = TestFiles.NewDir();
            // The table folder exists but the named file does not, so loading fails.
            Directory.CreateDirectory(Path.Combine(dir, "table"));

            Assert.False(new LoadKishuInfo().LoadKishuTableFile(CommandFor(dir, "missing.ktb")));
        }
    }
}
