using System;
using System.Collections.Generic;

namespace DataTable
{
    public class AutoAdrTable
    {
        /// <summary>機種名 00:Outdoor 01:Indoor 100:Central 200:Sensor</summary>
        public ACTYPE Type { get; set; }

        /// <summary>自動アドレス xx</summary>
        public byte AuAdr { get; set; }
        /// <summary>集中コントローラ・センサーの場合は親機の自動アドレスを入れる aa</summary>
        public byte AnAdr { get; set; }
        /// <summary>サブ番号 0:20_General H0 1:20_General H0 2:20_General V-Indoor 4:20_General N-Indoor</summary>
        public byte Scd { get; set; }

        /// <summary>デフォルト機種コード 20_General V-Indoor:41,20_General N-Indoor:42(HV3090/3080):48 </summary>
        public ushort Kcd { get; set; }
        /// <summary>機本文iD-ROM No</summary>
        public UInt32 ROMno { get; set; }
        /// <summary>異常コード</summary>
        public byte ErCde { get; set; }
        /// <summary>周波数値</summary>
        public byte Conct { get; set; }
        /// <summary>ON/OFF情報</summary>
        public byte OnOff { get; set; }
        /// <summary>プログラマブル表示器へデータを送るかどうかのフラグ</summary>
        public Boolean CSave { get; set; }
        /// <summary>自動アドレス×256アドレス</summary>
        public UInt16 KtNo { get; set; }
        /// <summary>副機番号</summary>
        public byte ScAdr { get; set; }
        /// <summary>子機情報テーブル</summary>
        public List<AirconTable> SubAirconTbl { get; set; }

        /// <summary>コンストラクタ</summary>
        public AutoAdrTable()
        {
            // Starts empty, so a unit found on the bus with no sub units has a count of zero
            // rather than null.
            SubAirconTbl = new List<AirconTable>();
        }
    }
}
