/*
 * Runs LoadD3LogFile end to end on files built in a fresh temp folder. The folder holds an encoded
 * type3.set with a DO indoor entry and a DOK outdoor entry, their .ktb tables, LOG_H.bin and
 * LOG_*.bin. Each test then checks fields of result1A.das by byte offset. xUnit builds a new
 * instance for every test, so each test runs the constructor and gets its own folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using D3Converter.D3;
using Xunit;

namespace D3ConverterTool.Tests
{
    /// <summary>Joins LoadType3, LoadKishuInfo and D3Command as MainForm does.</summary>
    public class D3CommandTests
    {
        readonly string dir = TestFiles.NewDir();
        readonly D3Command cmd = new D3Command();
        readonly LoadKishuInfo kishu = new LoadKishuInfo();

        public D3CommandTests()
        {
            // The DOK pattern after the key adds Opc 0x1F, offset 4 and header pattern 1xxxxxxx.
            // LoadType3Tests shows that pattern parsing to Hcd 0x80 and Hmsk 0x80.
            string type3 = Path.Combine(dir, "type3");
            TestFiles.WriteText(Path.Combine(type3, "type3.set"),
                "DO,室内機A,kishu01.ktb,0000000000000001",
                "DOK,室外機B,kishu02.ktb,0000000000000010/1F[04]/1xxxxxxx");
            TestFiles.WriteText(Path.Combine(type3, "table", "kishu01.ktb"), "[data]", "A7,8");
            TestFiles.WriteText(Path.Combine(type3, "table", "kishu02.ktb"), "[data]", "E0,8");
            cmd._usrInpt = new D3Command.userInput();
            cmd.type3Path = type3;
            // The settings list is filled first, then LoadKishuTableFile reads the tables named in
            // it through cmd.
            Assert.True(new LoadType3().LoadType3SetteiTableFile(cmd.SetteiList, cmd.type3Path));
            Assert.True(kishu.LoadKishuTableFile(cmd));
            cmd._usrInpt.inPath = dir;
            cmd._usrInpt.inHFName = "LOG_H.bin";
            // Starts empty so that tests writing no data file still pass an array.
            cmd._usrInpt.inDFName = new string[0];
            cmd._usrInpt.outPath = Path.Combine(dir, "result");
            cmd._usrInpt.interval = 30;
        }

        /// <summary>
        /// Encodes text as Shift_JIS into a zero-padded field, for example "CID" at length 32 gives
        /// 3 text bytes and 29 zeros. CopyTo throws if the encoded text is longer than the field.
        /// </summary>
        static byte[] Bytes(string text, int length)
        {
            byte[] b = new byte[length];
            TestFiles.ShiftJis.GetBytes(text).CopyTo(b, 0);
            return b;
        }

        /// <summary>Header of one cable line (KtNo 0x1A, ROM 0x12345678) with the given unit records.</summary>
        void WriteHeader(short version, short lines, params byte[][] units)
        {
            // Layout: version (2), four zero bytes, CID (32), customer (64), map (64), line count
            // (2), KtNo (2), ROM (4), unit count (2), then the unit records. BitConverter writes
            // them in machine byte order.
            var h = new List<byte>();
            h.AddRange(BitConverter.GetBytes(version));
            h.AddRange(BitConverter.GetBytes(0u));
            h.AddRange(Bytes("CID", 32));
            h.AddRange(Bytes("客先", 64));
            h.AddRange(Bytes("MAP", 64));
            h.AddRange(BitConverter.GetBytes(lines));
            h.AddRange(BitConverter.GetBytes((ushort)0x1A));
            h.AddRange(BitConverter.GetBytes(0x12345678u));
            h.AddRange(BitConverter.GetBytes((short)units.Length));
            foreach (byte[] u in units)
            {
                h.AddRange(u);
            }
            // Written under the name set in inHFName, passed through the same encoding the
            // converter reads.
            TestFiles.WriteEncoded(Path.Combine(dir, "LOG_H.bin"), h.ToArray());
        }

        /// <summary>Kcd, Kmsk, Hcd, Hmsk, AcType, AcNo, AuAdr, SubNo, AnAdr, then the rest of the record.</summary>
        static List<byte> Unit(ushort kcd, byte hcd, byte acType, byte auAdr, params byte[] rest)
        {
            var u = new List<byte>();
            u.AddRange(BitConverter.GetBytes(kcd));
            u.AddRange(BitConverter.GetBytes((ushort)0xFFFF));
            // Hmsk is set equal to hcd, and AcNo, SubNo and AnAdr are zero, so only Kcd, Hcd,
            // AcType and AuAdr vary between units.
            u.AddRange(new byte[] { hcd, hcd, acType, 0, auAdr, 0, 0 });
            u.AddRange(rest);
            return u;
        }

        static byte[] Record(int hh, int mm, int ss, byte type, byte auAdr, byte opc, byte[] data)
        {
            // The first byte counts the bytes after it, so 8 data bytes give 20 here and a record
            // of 21 bytes. The time is BCD at bytes 2 to 4, type at 7, AuAdr at 8 and opcode at
            // 12.
            var r = new List<byte> { (byte)(12 + data.Length), 0x01, Bcd(hh), Bcd(mm), Bcd(ss), 0, 0, type, auAdr, 0, 0, 0, opc };
            r.AddRange(data);
            return r.ToArray();
        }

        static byte Bcd(int n)
        {
            // Packs two decimal digits into one byte, for example 45 gives 4*16+5 = 0x45. This is
            // valid only for 0 to 99.
            return (byte)(n / 10 * 16 + n % 10);
        }

        static uint Time(int hh, int mm, int ss)
        {
            // Seconds since 1970 UTC for the given time on the fixed test day. The DateTime has
            // unspecified kind, so ToUniversalTime treats it as local time.
            return (uint)(new DateTime(2026, 1, 1, hh, mm, ss).ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        static byte[] Sub(byte[] b, int at, int length)
        {
            byte[] r = new byte[length];
            Array.Copy(b, at, r, 0, length);
            return r;
        }

        static ushort[] ReadUShorts(byte[] b, int at, int count)
        {
            ushort[] r = new ushort[count];
            for (int i = 0; i < count; i++)
            {
                r[i] = BitConverter.ToUInt16(b, at + 2 * i);
            }
            return r;
        }

        byte[] ConvertAndRead()
        {
            Assert.True(cmd.LoadD3LogFile(kishu, null, null));
            // The output is expected at outPath followed by the line's KtNo in hex (1A) and
            // ".das".
            return File.ReadAllBytes(Path.Combine(dir, "result1A.das"));
        }

        static void AssertSlot(byte[] das, int at, uint time, byte[] hdr, byte[] data)
        {
            Assert.Equal(time, BitConverter.ToUInt32(das, at));
            // The stored 14 equals the 6 header bytes plus the 8 data bytes, so a slot spans 20
            // bytes.
            Assert.Equal(14, BitConverter.ToUInt16(das, at + 4));
            Assert.Equal(hdr, Sub(das, at + 6, 6));
            Assert.Equal(data, Sub(das, at + 12, 8));
        }

        [Fact]
        public void ConvertsALineWithIndoorAndOutdoorUnitIntoADasFile()
        {
            byte[] indoor = { 1, 2, 3, 4, 5, 6, 7, 8 };
            // Byte 4 is 0x80, which passes the outdoor unit's Hmsk 0x80 / Hcd 0x80 test at offset
            // 4.
            byte[] matching = { 9, 9, 9, 9, 0x80, 9, 9, 9 };
            // Kcd 1 matches the DO key and Kcd 2 matches the DOK key 0000000000000010. The outdoor
            // unit also carries Hcd 0x80.
            WriteHeader(1, 1, Unit(1, 0, 1, 0x01, 0).ToArray(), Unit(2, 0x80, 0, 0x02, 0).ToArray());
            var data = new List<byte>();
            data.AddRange(Record(10, 0, 5, 0x10, 0x01, 0xA7, indoor));
            data.AddRange(Record(10, 0, 20, 0x08, 0x02, 0xE0, matching));
            // Byte 4 is 0x00, which fails the mask test, so this record is dropped.
            data.AddRange(Record(10, 0, 50, 0x08, 0x02, 0xE0, new byte[] { 7, 7, 7, 7, 0x00, 7, 7, 7 }));
            // The 10:01:40 record bounds the span: snapshots fall at 30 s steps from 10:00:30 to
            // 10:01:30, three in all. Its zero data appears in none of them.
            data.AddRange(Record(10, 1, 40, 0x10, 0x01, 0xA7, new byte[8]));
            string dataFile = Path.Combine(dir, "LOG_20260101.bin");
            TestFiles.WriteEncoded(dataFile, data.ToArray());
            cmd._usrInpt.inDFName = new[] { dataFile };

            byte[] das = ConvertAndRead();
            Assert.Equal(Bytes("Checker3 Data", 16), Sub(das, 0, 16));
            Assert.Equal(Bytes("CID", 32), Sub(das, 16, 32));
            Assert.Equal(Bytes("客先", 64), Sub(das, 48, 64));
            // In a version 1 header the name field at 144 takes the settings name of the first
            // unit.
            Assert.Equal(Bytes("室内機A", 64), Sub(das, 144, 64));
            Assert.Equal(0x1A, BitConverter.ToUInt16(das, 210));
            Assert.Equal(0x12345678u, BitConverter.ToUInt32(das, 216));
            // In the following row, HdSize 816 is 320 plus two 248-byte unit blocks. DtSize 44 is
            // a 4-byte tick plus two 20-byte slots, and AcNum 2 counts both units.
            Assert.Equal(Time(10, 0, 30), BitConverter.ToUInt32(das, 220));
            // DatNum (2 words), IntvTm, FmtVer, HdSize, DtSize, DhdLen, Dummy1, Dummy2, DtLog, OuNum, IuNum, CuNum, AcNum
            Assert.Equal(new ushort[] { 3, 0, 30, 3, 816, 44, 6, 0, 0, 0, 1, 1, 0, 2 }, ReadUShorts(das, 228, 14));
            Assert.Equal(Bytes("MAP", 64), Sub(das, 256, 64));

            // The unit blocks start at 320 and 568. Each block has the .ktb name at +0, the unit
            // name at +32, 8 bytes at +224, the address name at +232 and its length at +240.
            Assert.Equal(Bytes("kishu01.ktb", 32), Sub(das, 320, 32));
            Assert.Equal(Bytes("室内機A", 64), Sub(das, 352, 64));
            Assert.Equal(new byte[] { 1, 0, 0x01, 0, 0, 0xFF, 1, 0 }, Sub(das, 320 + 224, 8));
            Assert.Equal(Bytes("A7", 8), Sub(das, 552, 8));
            Assert.Equal(8, BitConverter.ToUInt16(das, 560));
            Assert.Equal(Bytes("室外機B", 64), Sub(das, 568 + 32, 64));
            Assert.Equal(new byte[] { 0, 0, 0x02, 0, 0, 0xFF, 1, 0 }, Sub(das, 568 + 224, 8));
            Assert.Equal(Bytes("E0", 8), Sub(das, 800, 8));

            // The outdoor E0 record at 10:00:50 does not match Hcd/Hmsk and is not stored.
            Assert.Equal(816 + 3 * 44, das.Length);
            // Each snapshot repeats the latest stored record per unit. Indoor is still 10:00:05
            // and outdoor is 10:00:20, because the 10:00:50 record was dropped.
            uint[] ticks = { Time(10, 0, 30), Time(10, 1, 0), Time(10, 1, 30) };
            for (int i = 0; i < 3; i++)
            {
                int at = 816 + 44 * i;
                Assert.Equal(ticks[i], BitConverter.ToUInt32(das, at));
                AssertSlot(das, at + 4, Time(10, 0, 5), new byte[] { 0x10, 0x01, 0, 0, 0, 0xA7 }, indoor);
                AssertSlot(das, at + 24, Time(10, 0, 20), new byte[] { 0x08, 0x02, 0, 0, 0, 0xE0 }, matching);
            }
        }

        [Fact]
        public void Version2HeaderCarriesUnitNamesAndModelNameAfterTheLastAt()
        {
            var unit = Unit(1, 0, 1, 0x01);
            // A version 2 unit appends a 64-byte name, a 64-byte board field, a 64-byte place and
            // a 2-byte value.
            unit.AddRange(Bytes("GRP@SUB@型式X", 64));
            unit.AddRange(Bytes("KIBAN1", 64));
            unit.AddRange(Bytes("PLACE1", 64));
            unit.AddRange(new byte[] { 5, 0 });
            WriteHeader(2, 1, unit.ToArray());

            byte[] das = ConvertAndRead();
            // The header name keeps only the text after the last '@', while the unit block at +32
            // keeps the whole name.
            Assert.Equal(Bytes("型式X", 64), Sub(das, 144, 64));
            Assert.Equal(Bytes("GRP@SUB@型式X", 64), Sub(das, 352, 64));
            Assert.Equal(Bytes("KIBAN1", 64), Sub(das, 416, 64));
            Assert.Equal(Bytes("PLACE1", 64), Sub(das, 480, 64));
            // The trailing value 5 lands at byte +229 of the first unit block.
            Assert.Equal(5, das[320 + 229]);
        }

        [Fact]
        public void MissingHeaderOrNoCableLineGivesFalse()
        {
            // No LOG_H.bin exists yet at this point.
            Assert.False(cmd.LoadD3LogFile(kishu, null, null));

            // A header with zero cable lines also makes the conversion return false.
            WriteHeader(1, 0);
            Assert.False(cmd.LoadD3LogFile(kishu, null, null));
        }
    }
}
