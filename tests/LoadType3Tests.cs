/*
 * Checks LoadType3SetteiTableFile on type3.set files written in the encoded form. It covers DO and
 * DOK parsing into Kcd/Kmsk/Opc/Ofs/Hcd/Hmsk, skipping of comment, VER and malformed lines, and
 * false for a folder without the file. It also checks that a second load replaces the list instead
 * of appending to it.
 */
using System.Collections.Generic;
using System.IO;
using D3Converter.D3;
using DataTable;
using Xunit;

namespace D3ConverterTool.Tests
{
    public class LoadType3Tests
    {
        [Fact]
        public void ReadsDoAndDokLinesSkippingCommentsAndVer()
        {
            string dir = TestFiles.NewDir();
            // The comment line and the VER line produce no entries.
            TestFiles.WriteText(Path.Combine(dir, "type3.set"),
                "; コメント", "VER,1.00",
                "DO,室内機A,kishu01.ktb,0000000000000001",
                "DOK,室外機B,kishu02.ktb,00000000000000x1/1F[04]/1xxxxxxx");
            var list = new List<SetteiTable>();

            Assert.True(new LoadType3().LoadType3SetteiTableFile(list, dir));

            Assert.Equal(2, list.Count);
            Assert.Equal(SetteiTable.TYPE.FHD_D3_DO, list[0].Type);
            Assert.Equal("室内機A", list[0].Name);
            Assert.Equal("kishu01.ktb", list[0].File);
            // A 16-character pattern with every bit given yields Kcd 1 and Kmsk 0xFFFF. A DO line
            // leaves Opc, Ofs, Hcd and Hmsk at zero.
            Assert.Equal(new object[] { (ushort)1, (ushort)0xFFFF, (byte)0, (byte)0, (byte)0, (byte)0 },
                new object[] { list[0].Kcd, list[0].Kmsk, list[0].Opc, list[0].Ofs, list[0].Hcd, list[0].Hmsk });
            Assert.Equal(SetteiTable.TYPE.FHD_D3_DOK, list[1].Type);
            Assert.Equal("室外機B", list[1].Name);
            Assert.Equal("kishu02.ktb", list[1].File);
            // The "x" in the key clears bit 1 from the mask, giving 0xFFFD. "1F[04]" gives Opc
            // 0x1F and Ofs 4, and "1xxxxxxx" gives Hcd 0x80 and Hmsk 0x80.
            Assert.Equal(new object[] { (ushort)1, (ushort)0xFFFD, (byte)0x1F, (byte)4, (byte)0x80, (byte)0x80 },
                new object[] { list[1].Kcd, list[1].Kmsk, list[1].Opc, list[1].Ofs, list[1].Hcd, list[1].Hmsk });
        }

        [Fact]
        public void FolderWithoutType3SetGivesFalse()
        {
            Assert.False(new LoadType3().LoadType3SetteiTableFile(new List<SetteiTable>(), TestFiles.NewDir()));
        }

        [Fact]
        public void PatternShorterThanItsWidthEndsThere()
        {
            string dir = TestFiles.NewDir();
            // A two-character pattern sets only the two low mask bits, giving Kmsk 3 and Kcd 1.
            TestFiles.WriteText(Path.Combine(dir, "type3.set"), "DO,Name,kishu01.ktb,01");
            var list = new List<SetteiTable>();

            Assert.True(new LoadType3().LoadType3SetteiTableFile(list, dir));

            Assert.Equal((ushort)1, Assert.Single(list).Kcd);
            Assert.Equal((ushort)3, list[0].Kmsk);
        }

        [Fact]
        public void LinesWithTooFewFieldsOrAPatternEndingBeforeASeparatorAreSkipped()
        {
            string dir = TestFiles.NewDir();
            // In order these are: too few fields, a DOK with the key only, a DOK missing its
            // header pattern, and a DC line. All four are dropped, and only the last line is kept.
            TestFiles.WriteText(Path.Combine(dir, "type3.set"),
                "DO,Name",
                "DOK,Key,kishu02.ktb,0000000000000001",
                "DOK,Opc,kishu02.ktb,0000000000000001/1F",
                "DC,Code,kishu03.ktb,00000001",
                "DO,Good,kishu01.ktb,0000000000000001");
            var list = new List<SetteiTable>();

            Assert.True(new LoadType3().LoadType3SetteiTableFile(list, dir));

            Assert.Equal("Good", Assert.Single(list).Name);
        }

        [Fact]
        public void LoadingAgainReplacesTheEntriesOfTheLastLoad()
        {
            string first = TestFiles.NewDir();
            string second = TestFiles.NewDir();
            TestFiles.WriteText(Path.Combine(first, "type3.set"), "DO,Old,old.ktb,0000000000000001");
            TestFiles.WriteText(Path.Combine(second, "type3.set"), "DO,New,new.ktb,0000000000000001");
            var list = new List<SetteiTable>();
            var loader = new LoadType3();

            loader.LoadType3SetteiTableFile(list, first);
            // The second call leaves only the entry from the second folder.
            loader.LoadType3SetteiTableFile(list, second);

            Assert.Equal("new.ktb", Assert.Single(list).File);
        }
    }
}
