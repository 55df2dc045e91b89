/*
 * Describes one setting menu entry. It holds a name, a file code, a setting TYPE, protocol bytes
 * (Opc, Ofs, Hcd, Hmsk, Scd, Smsk), a ROM code reference Kcd with its mask Kmsk, and a list of
 * candidate value strings.
 */
using System;
using System.Collections.Generic;

namespace DataTable
{
    public class SetteiTable
    {
        /// <summary>
        /// FHD_D3_DO to FHD_D3_DC take the implicit values 0 to 5. FHD_D3_DONP restarts the
        /// numbering at 20, so FHD_D3_DONC is 21 and FHD_D3_DIZ is 22. Inserting a member inside
        /// either run shifts every later implicit value.
        /// </summary>
        public enum TYPE
        {
            FHD_D3_DO = 0 ,
                FHD_D3_DOK  ,
                FHD_D3_DOU,
                FHD_D3_DOE,
                FHD_D3_DI,	/// I/Oﾃﾞｰﾀ読込用
                FHD_D3_DC,

                FHD_D3_DONP = 20,
                FHD_D3_DONC,
                FHD_D3_DIZ
        };

        /// <summary>メニュー名 ex)槽内温度下限</summary>
        public string Name { get; set; }
        /// <summary>室内機種コード 020,MILT,DiaBC</summary>
        public string File { get; set; }
        /// <summary>設定データ"01,02,DO,DOZ"</summary>
        public TYPE Type { get; set; }
        /// <summary>Read Opc 0xA7 0x98</summary>
        public byte Opc { get; set; }
        /// <summary>Ofs 8 3</summary>
        public byte Ofs { get; set; }
        /// <summary>拡張対象    0 1</summary>
        public byte Hcd { get; set; }
        /// <summary>Hmsk   </summary>
        public byte Hmsk { get; set; }

        /// <summary>拡張ビット　フラグ</summary>
        public byte Scd { get; set; }
        /// <summary>拡張ビット位置</summary>
        public byte Smsk { get; set; }

        /// <summary>ROMコード参照基準</summary>
        public UInt16 Kcd { get; set; }
        /// <summary>ROMコード範囲マスク</summary>
        public UInt16 Kmsk { get; set; }

        /// <summary>DataType/DOZ</summary>
        private List<string> kouho = new List<string>();

        /// <summary>DataType/DOZ　データ値配列</summary>
        public List<string> Kouho
        {
            get {
                return this.kouho;
            }
            set
            {
                // The setter keeps the caller's list reference, and the list starts empty.
                this.kouho = value;
            }
        }

    }
}
