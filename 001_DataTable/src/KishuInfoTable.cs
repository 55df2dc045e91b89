/*
 * Model definition data, in two parts. The first is a list of KishuData, each an address name with
 * a point count. The second is a list of KishuSubTable entries, each keyed by AcType, AcNo, Dkishu
 * and Cmd. Each sub-table carries a list of candidate strings (Kouho) and a list of ItemTable
 * rows. An ItemTable row describes one item: its value TYPE, its divisor Fscl, a command string,
 * flags for eight continuous reports and a flag for the graph.
 */
using System;
using System.Collections.Generic;

namespace DataTable
{
    public class KishuInfoTable
    {
        /// <summary>
        /// Both lists start empty, so Data and SubTable never return null unless a caller assigns
        /// null.
        /// </summary>
        private List<KishuData> data = new List<KishuData>();
        private List<KishuSubTable> subTable = new List<KishuSubTable>();

        public string File { get; set; }

        /// <summary>機種アドレステーブル配列</summary>
        public List<KishuData> Data { 
            get {
                return this.data;
            }
            set
            {
                // The setter stores the caller's list reference itself, so later changes made
                // through that reference show up here as well.
                this.data = value;
            }
        }
        /// <summary>機種サブテーブル配列</summary>
        public List<KishuSubTable> SubTable { 
            get {
                return this.subTable;
            }
            set
            {
                this.subTable = value;
            } 
        }


        /// <summary>機種アドレス定義テーブル</summary>
        public class KishuData
        {
            /// <summary>アドレス名</summary>
            public string AdrName { get; set; }
            /// <summary>点数</summary>
            public Int16 Len { get; set; }
        }

        public class ItemTable
        {
            /// <summary>
            /// Values are fixed explicitly at 0 to 7, so reordering or inserting members does not
            /// change the numbers of the existing ones.
            /// </summary>
            public enum TYPE
            {
                Analog = 0,
                Digital = 1,
                ErrorCode = 2,
                ManualData = 3,
                Integer = 4,
                FloatG = 5,
                FloatG2 = 6,
                OnOff = 7
               
            };



            /// <summary>項目名</summary>
            public string Name { get; set; }
            /// <summary>連続帳表１に登録する</summary>
            public bool Rept1 { get; set; }
            /// <summary>連続帳表２に登録する</summary>
            public bool Rept2 { get; set; }
            /// <summary>連続帳表３に登録する</summary>
            public bool Rept3 { get; set; }
            /// <summary>連続帳表４に登録する</summary>
            public bool Rept4 { get; set; }
            /// <summary>連続帳表５に登録する</summary>
            public bool Rept5 { get; set; }
            /// <summary>連続帳表６に登録する</summary>
            public bool Rept6 { get; set; }
            /// <summary>連続帳表７に登録する</summary>
            public bool Rept7 { get; set; }
            /// <summary>連続帳表８に登録する</summary>
            public bool Rept8 { get; set; }
            /// <summary>グラフに登録する</summary>
            public bool Graph { get; set; }
            /// <summary>項目型</summary>
            public TYPE Type { get; set; }
            /// <summary>除数</summary>
            public float Fscl { get; set; }
            /// <summary>コマンド</summary>
            public string Cmd { get; set; }
            public string TrChr0 { get; set; }
            public string TrChr1 { get; set; }
        }

        public class KishuSubTable
        {

            /// <summary>
            /// Kouho and ItemTable start as empty lists, so a fresh sub-table can be filled with
            /// Add directly.
            /// </summary>
            private List<string> kouho = new List<string>();
            private List<ItemTable> itemTable = new List<ItemTable>();

            public byte AcType { get; set; }
            public byte AcNo { get; set; }
            public string Dkishu { get; set; }
            public string Cmd { get; set; }

            public List<string> Kouho { 
                get {
                    return this.kouho;
                }
                set
                {
                    // As with the outer class, assigning a list shares that reference instead of
                    // copying its contents.
                    this.kouho = value;
                }
            }
            ///<summary>項目テーブル</summary>

            public List<ItemTable> ItemTable { 
                get {
                    return this.itemTable;
                }
                set
                {
                    this.itemTable = value;
                }
            }
        }
    }
}
