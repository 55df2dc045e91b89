/*
 * Plain data holders for one air-conditioning unit. AirconTable carries the unit's identifying
 * strings, its protocol bytes (Opc, Ofs, Hcd, Hmsk, AcNo) and a list of DataTable entries. Each
 * DataTable names an address with a length, and can point to a DetailData that holds a raw data
 * array plus fixed four- and eight-byte buffers. TrCondtion pairs two trigger bytes. None of these
 * classes does more than set its own fields up at construction.
 */
using System;
using System.Collections.Generic;

namespace DataTable
{
    public class AirconTable
    {
        /// <summary>ファイル名</summary>
        public string File { get; set; }
        /// <summary>室内機機種 012,DuctType ex)"025"</summary>
        public string Dkishu { get; set; }
        /// <summary>設定データ"01,02,DO,DOK"</summary>
        public SetteiTable.TYPE CnTyp { get; set; }
        /// <summary>Opc 0x82</summary>
        public byte Opc { get; set; }
        /// <summary>Ofs 8</summary>
        public byte Ofs { get; set; }
        /// <summary>Hcd    0xFF</summary>
        public byte Hcd { get; set; }
        /// <summary>Hmsk   </summary>
        public byte Hmsk { get; set; }
        /// <summary>AcNo 0</summary>
        public byte AcNo { get; set; }
        /// <summary>KiShu  "025"</summary>
        public string Kishu { get; set; }
        /// <summary>Kiban  "RAS-22H2.1""</summary>
        public string Kiban { get; set; }
        /// <summary>Place  "Ａ－１－１"</summary>
        public string Place { get; set; }
        /// <summary>Dk List</summary>
        public List<DataTable> DkList { get; set; }
        /// <summary>ItNum  13</summary>
        public int ItNum { get; set; }

        /// <summary>コンストラクタ</summary>
        public AirconTable() { 
            // DkList starts as an empty list, so callers can Add without a null check; assigning
            // null through the setter removes that guarantee.
            this.DkList = new List<DataTable>();
        }
    }


    /// <summary>
    /// Holds just the two trigger bytes and has no logic of its own.
    /// </summary>
    public class TrCondtion
    {
        public byte Trg1 { get; set; }
        public byte Trg2 { get; set; }
    }

    /// <summary>読込ファイルテーブル</summary>
    public class DataTable
    {
        /// <summary>アドレス名 例"011","0078"</summary>
        public string AdrNam { get; set; }
        /// <summary>長さ u16</summary>
        public Int16 Len { get; set; }

        /// <summary>詳細データテーブルへ</summary>
        public DetailData DetailTable;

        /// <summary>
        /// DetailTable is left null here, so it must be assigned before its arrays are read. Inside
        /// DetailData, svTime, achvTime and info are allocated at their fixed sizes, while data
        /// stays null until set.
        /// </summary>
        public DataTable(){}

        /// <summary>詳細データ</summary>
        public class DetailData
        {
            /// <summary>データ</summary>
            public byte[] data;
            /// <summary>統轄耳時間 BCD</summary>
            public byte[] svTime = new byte[4];
            /// <summary>金能達成印 BCD</summary>
            public byte[] achvTime = new byte[4];
            /// <summary>未使用 8</summary>
            public byte[] info = new byte[8];

        }
    }
}
