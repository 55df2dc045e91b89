/*
 * Everything needed to write one output file. It holds KtNo, a file name, a DataFileHeader that
 * serialises to 320 bytes, a list of DataFileAcInfo records, a list of UntenDatTbl rows, the
 * FstSTFlg flag and a size counter. Each UntenDatTbl identifies one data item by address name,
 * unit type, length and bit offset, and owns its own RcTbl. RcTbl allocates its fixed arrays (4, 2
 * and 6 bytes) at construction.
 */
using System;
using System.Collections.Generic;

namespace DataTable
{
    /// <summary>出力ファイルテーブル</summary>
    public class OutFileTable
    {
        /// <summary>自動アドレス</summary>
        public UInt16 KtNo;
        /// <summary>ファイル名</summary>
        public string FName;
        /// <summary>ファイルヘッダーテーブル</summary>
        public DataFileHeader H = new DataFileHeader();
        /// <summary>空調機テーブル</summary>
        public List<DataFileAcInfo> AcInfoList = new List<DataFileAcInfo>();
        /// <summary>運転状態用テーブル</summary>
        public List<UntenDatTbl> UntenDatList = new List<UntenDatTbl>();

        /// <summary>一番最初のSTトリガが発生したかどうかのフラグ(false:発生していない,true:発生済み)</summary>
        public Boolean FstSTFlg;
        /// <summary>ファイルサイズ</summary>
        public int FSize;
    }

    /// <summary>運転カテゴリー用テーブル</summary>
    public class UntenDatTbl
    {
        /// <summary>自動アドレス</summary>
        public UInt16 KtNo;
        /// <summary>自動アドレス01</summary>
        public byte AuAdr;
        /// <summary>サブNo</summary>
        public byte SubNo;
        /// <summary>空調機用テーブルデータからのデータ名</summary>
        public byte[] AdrNm = new byte[8];
        /// <summary>空調機種類</summary>
        public byte AcType;
        /// <summary>データ長</summary>
        public byte DatLen;
        /// <summary>ビット位置</summary>
        public byte Ofs;
        /// <summary>HCD</summary>
        public byte Hcd { get; set; }
        /// <summary>Hマスク</summary>
        public byte Hmsk { get; set; }
        /// <summary>連続帳表テーブル</summary>
        public RcTbl RcDt = new RcTbl();
        /// <summary>連続帳表利用フラグ</summary>
        public Boolean RcFlg;

    }

    /// <summary>
    /// The fixed parts total 4+2+6 = 12 bytes. data stays null until it is assigned.
    /// </summary>
    public class RcTbl
    {
        public byte[] achvTime = new byte[4];
        public byte[] datSize = new byte[2];
        public byte[] hdr = new byte[6];
        public byte[] data;    //wLen分
    }
}
