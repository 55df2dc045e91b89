using System;
using System.Collections.Generic;

namespace DataTable
{
    public class LogFileHeader
    {
        public short  KtNum { get;  set; }              //L1 空調機台数
        public List<LogKtTable> LogKtList { get; set; }

        /// <summary>119号版ファイル対応</summary>
        public byte[] CstId = new byte[32];    //L2 客先ID
        public byte[] CstName = new byte[64];//L3 客先名称
        public byte[] NtmapName = new byte[64];//L4 ネットワーク図名称

        //バイト位置
        public int FVSize = 2;
        /// <summary>
        /// Each size field equals the byte width of its value: FileVersion is a 16-bit short (2),
        /// StTime a uint (4), and CstId, CstName and NtmapName are 32, 64 and 64 bytes. Keep them
        /// in step if a type or array length changes.
        /// </summary>
        public int STSize = 4;
        public int CISize = 32;
        public int CNSize = 64;
        public int NMNSize = 64;

        public int KNSize = 2;
        public short FileVersion;
        public uint StTime;

        public LogFileHeader()
        {
            this.LogKtList = new List<LogKtTable>();        //L9 空調機情報
        }

    }

    public class LogKtTable
    {
        public UInt16 KtNo { get; set; } //L5 自動アドレス xx
        public UInt32 ROMno { get; set; } //L6 機本ROMno
        public short AirNum { get; set; } //L7 空調機器台数
        public List<AcInfoTable> LogAcInfoList { get; set; } //L9 空調機情報

        /// <summary>
        /// Matches the widths of KtNo (UInt16, 2), ROMno (UInt32, 4) and AirNum (short, 2).
        /// </summary>
        public int KNSize = 2;
        public int RNSize = 4;
        public int ANSize = 2;

        public LogKtTable()
        {
            this.LogAcInfoList = new List<AcInfoTable>();    //L9 空調機情報
        }
    }

    /// <summary>12Byte</summary>
    public class AcInfoTable
    {
        public UInt16 Kcd { get; set; }
        public UInt16 Kmsk { get; set; }
        public byte Hcd { get; set; }
        public byte Hmsk { get; set; }
        public byte Ofs { get; set; }
        public byte AcType { get; set; }//L10 機器種類
        public byte AcNo { get; set; }  //L11 機器No
        public byte AuAdr { get; set; }//L12 自動アドレス
        public byte SubNo { get; set; }//L13 可変指定
        public byte AnAdr { get; set; }//L14 延長アドレス番号
        public byte Dummy { get; set; }//L15
        
        /// <summary>
        /// Kcd and Kmsk are UInt16, hence 2 bytes each. The other fields are single bytes.
        /// </summary>
        public int KCSize = 2;
        public int KMSize = 2;

    }

    /// <summary>ログファイルテーブルデータ領域</summary>
    public class LogFileData
    {

        /// <summary>Build32格納用</summary>
        public UInt32 srTime { get; set; }

        public byte brechNo { get; set; }

        /// <summary>異常内容</summary>
        public byte srType { get; set; }
        // Dat is null until assigned. Len is the text byte count plus one, as its summary states.
        /// <summary>文字列バイト数+1</summary>       
        public Int32 Len { get; set; }
        /// <summary>[0]ﾀｲﾌﾟ,[1]local busﾌﾚｰﾑ[2][3],[4-7] </summary>
        public byte[] Head { get; set; }
        /// <summary>文字列最大1000</summary> 
        public byte[] Dat { get; set; }
    }

    public class LogFileTable
    {
        /// <summary>ファイルヘッダ部</summary>
        public LogFileHeader fileH { get; set; }
        /// <summary>ファイルデータ部</summary>
        public List<LogFileData> fileD { get; set; }

        /// <summary>コンストラクタ</summary>
        public LogFileTable() { 
            // Both parts are created here, so a new table has a header and an empty data list.
            this.fileH = new LogFileHeader();
            this.fileD = new List<LogFileData>();
        }
    }
}
