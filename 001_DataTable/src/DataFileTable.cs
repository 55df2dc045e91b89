/*
 * Fixed binary layouts for data file records. DataFileHeader writes its V1 and V2 fields into a
 * 320-byte image, DataFileAcInfo writes a 232-byte image and DataFileDtIdx a 16-byte image. Each
 * copies its byte arrays first and then splits integers into bytes, low byte first. Offsets in
 * every GetBytes advance by fixed counts rather than by array lengths, so the arrays must keep
 * their declared sizes. DataFileCdtnV1 and DataFileCdtnV2 are plain field holders with no
 * serialiser.
 */
using System;
using System.Collections.Generic;

namespace DataTable
{
    /// <summary>159ログ／データファイル管理用のファイルヘッダテーブル</summary>
    public class DataFileHeaderV1
    {
        //V1(0)
        public byte[] Idtfy = new byte[16];//DI0 識別子
        public byte[] CId = new byte[32];//DI1 機本ID
        public byte[] CName = new byte[64];//DI2 機本名称
        public byte[] TName = new byte[32];//DI3 端末名称
        public byte[] OKishu = new byte[64];//DI4 主機機種
        public UInt16 D3Seg;//DI5 D3ｾｸﾞﾒﾝﾄ    短
        public UInt16 KtNo;//DI6 自動ｱﾄﾞﾚｽ                短  (小さい方、HEX値で、余ったら0入れる)
        /// <summary>
        /// DtType, SvType, FmtVer and DhdLen start at 2, 1, 3 and 6, so a header serialised without
        /// touching them carries those values.
        /// </summary>
        public UInt16 DtType = 2;//DI7 データタイプ 　　　　　短   ※１(２固定)
        public UInt16 SvType = 1;//DI8 保存タイプ 　　　　　  短   ※１(１固定)
        public UInt32 ROMno;//DI9 機本ROM番号　　　    長
        public UInt32 StrtTm;//DI10 開始時間　　　　　  長
        public UInt32 TrigNo;//DI11 トリガ番号　　　    　長
        public UInt32 DatNum;//DI12 データ数　　　　　    長
        public UInt16 IntvTm;//DI13 周期　　　　　　    短
        public UInt16 FmtVer = 3;//DI14 フォーマットバージョン短   ※１(３固定)
        public UInt16 HdSize;//DI15 ヘッダサイズ　　　　短
        public UInt16 DtSize;//DI16 フレームサイズ　　　短
        public UInt16 DhdLen = 6;//DI17 データヘッダ長 　　  短   ※１(６固定)
        public UInt16 Dummy1;//DI18 [ダミー]　　　　　　　　短   ※０
        public UInt16 Dummy2;//DI19 [ダミー]　　　　　　　　短   ※０
        public UInt16 DtLog;//DI20 データ登録数　　　　　短
        public UInt16 OuNum;//DI21 室外機台数　　　　　　短
        public UInt16 IuNum;//DI22 室内機台数　　　　　　短
        public UInt16 CuNum;//DI23 集中台数　　　　　　　短
        public UInt16 AcNum;//DI24 空調機台数　　　　　　短

    }

    /// <summary>160ログ／データファイル管理用のファイルヘッダテーブル</summary>
    public class DataFileHeaderV2
    {
        public byte[] NmapName = new byte[64];//DI25 ネットワーク図名称　バージョン２から

    }

    /// <summary>ログ／データファイル管理用のファイルヘッダーテーブル</summary>
    public class DataFileHeader
    {
        /// <summary>
        /// V1 and V2 are created eagerly so GetBytes can read them without null checks.
        /// </summary>
        public DataFileHeaderV1 V1 = new DataFileHeaderV1();
        public DataFileHeaderV2 V2 = new DataFileHeaderV2();

        /// <summary>ファイルヘッダーテーブルをバイト配列で返す</summary>
        /// <returns></returns>
		public byte[] GetBytes(){
            // The buffer is 320 bytes: the V1 arrays take 16+32+64+32+64 = 208, four UInt16 fields
            // take 8, four UInt32 fields take 16, twelve UInt16 fields take 24, and NmapName takes
            // 64. The last write therefore ends exactly at the end of the buffer.
            byte[] tmp = new byte[320];
            //V1
            int end = 0;
            // Array.CopyTo writes at the fixed offset. A shorter array leaves zero bytes in its
            // slot. A longer one spills into the next slot, which is overwritten afterwards, or
            // throws ArgumentException if it runs past the buffer end. A null array throws
            // NullReferenceException.
            this.V1.Idtfy.CopyTo(tmp, end);
            end = end + 16;
            this.V1.CId.CopyTo(tmp, end);
            end = end + 32;
            this.V1.CName.CopyTo(tmp, end);
            end = end + 64;
            this.V1.TName.CopyTo(tmp, end);
            end = end + 32;
            this.V1.OKishu.CopyTo(tmp, end);
            end = end + 64;
            // Integers are stored low byte first. For example, D3Seg 0x1234 at offset 208 gives
            // tmp[208]=0x34 and tmp[209]=0x12.
            tmp[end + 1] = (byte)(this.V1.D3Seg >> 8);
            tmp[end + 0] = (byte)(this.V1.D3Seg);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.KtNo >> 8);
            tmp[end + 0] = (byte)(this.V1.KtNo);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.DtType >> 8);
            tmp[end + 0] = (byte)(this.V1.DtType);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.SvType >> 8);
            tmp[end + 0] = (byte)(this.V1.SvType);
            end = end + 2;
            // ROMno starts at offset 216. For example, 0x0A0B0C0D is written as 0x0D, 0x0C, 0x0B,
            // 0x0A at offsets 216 to 219.
            tmp[end + 3] = (byte)(this.V1.ROMno >> 24);
            tmp[end + 2] = (byte)(this.V1.ROMno >> 16);
            tmp[end + 1] = (byte)(this.V1.ROMno >> 8);
            tmp[end + 0] = (byte)(this.V1.ROMno);
            end = end + 4;
            tmp[end + 3] = (byte)(this.V1.StrtTm >> 24);
            tmp[end + 2] = (byte)(this.V1.StrtTm >> 16);
            tmp[end + 1] = (byte)(this.V1.StrtTm >> 8);
            tmp[end + 0] = (byte)(this.V1.StrtTm);
            end = end + 4;
            tmp[end + 3] = (byte)(this.V1.TrigNo >> 24);
            tmp[end + 2] = (byte)(this.V1.TrigNo >> 16);
            tmp[end + 1] = (byte)(this.V1.TrigNo >> 8);
            tmp[end + 0] = (byte)(this.V1.TrigNo);
            end = end + 4;
            tmp[end + 3] = (byte)(this.V1.DatNum >> 24);
            tmp[end + 2] = (byte)(this.V1.DatNum >> 16);
            tmp[end + 1] = (byte)(this.V1.DatNum >> 8);
            tmp[end + 0] = (byte)(this.V1.DatNum);
            end = end + 4;
            tmp[end + 1] = (byte)(this.V1.IntvTm >> 8);
            tmp[end + 0] = (byte)(this.V1.IntvTm);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.FmtVer >> 8);
            tmp[end + 0] = (byte)(this.V1.FmtVer);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.HdSize >> 8);
            tmp[end + 0] = (byte)(this.V1.HdSize);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.DtSize >> 8);
            tmp[end + 0] = (byte)(this.V1.DtSize);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.DhdLen >> 8);
            tmp[end + 0] = (byte)(this.V1.DhdLen);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.Dummy1 >> 8);
            tmp[end + 0] = (byte)(this.V1.Dummy1);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.Dummy2 >> 8);
            tmp[end + 0] = (byte)(this.V1.Dummy2);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.DtLog >> 8);
            tmp[end + 0] = (byte)(this.V1.DtLog);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.OuNum >> 8);
            tmp[end + 0] = (byte)(this.V1.OuNum);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.IuNum >> 8);
            tmp[end + 0] = (byte)(this.V1.IuNum);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.CuNum >> 8);
            tmp[end + 0] = (byte)(this.V1.CuNum);
            end = end + 2;
            tmp[end + 1] = (byte)(this.V1.AcNum >> 8);
            tmp[end + 0] = (byte)(this.V1.AcNum);
            // After AcNum, end is 256, which is the offset where NmapName starts.
            end = end + 2;
            //V2
            this.V2.NmapName.CopyTo(tmp, end);

            // A new array is built on every call, and nothing is cached on the instance.
            return tmp;
        }
    }

    ///<summary>空調機管理テーブル 232Byte</summary>
    public class DataFileAcInfo
    {
        /// <summary>
        /// The four text arrays take offsets 0 to 223 in the image.
        /// </summary>
        public byte[] File = new byte[32];	//AA1 ファイル名
        public byte[] Kishu = new byte[64]; //AA2 機種名称
        public byte[] Kiban = new byte[64];	//AA3 機番
        public byte[] Place = new byte[64];	//AA4 設置場所
 
        public byte AcType;				//AA6 機器種類 //INDOOR:1 OUTDOOR:0
        public byte AcNo;					//AA7 機器No
        public byte AuAdr;					//AA8 自動アドレス
        public byte SubNo;					//AA9 機器No.(再変) 
        public byte AnAdr;					//AA10 延長アドレス番号 
        public byte ScAdr;					//AA11 
        public byte DkNum;					//AA12 件総数
        public byte TrNum;					//AA13 収録件総数

        //AA14～n データ詳細テーブル

        public List<DataFileDtIdx> DtIdxList = new List<DataFileDtIdx>();

        public byte[] GetBytes()
        {
            // The buffer is 232 bytes: 32+64+64+64 = 224 bytes of text, then eight single bytes at
            // offsets 224 to 231.
            byte[] tmp = new byte[232];
            int end = 0;
            File.CopyTo(tmp, end);
            end = end + 32;
            Kishu.CopyTo(tmp, end);
            end = end + 64;
            Kiban.CopyTo(tmp, end);
            end = end + 64;
            Place.CopyTo(tmp, end);
            end = end + 64;
            tmp[end] = AcType;
            end++;
            tmp[end] = AcNo;
            end++;
            tmp[end] = AuAdr;
            end++;
            tmp[end] = SubNo;
            end++;
            tmp[end] = AnAdr;
            end++;
            tmp[end] = ScAdr;
            end++;
            tmp[end] = DkNum;
            end++;
            // TrNum lands at offset 231, the last byte. DtIdxList is not part of this image; each
            // DataFileDtIdx has its own 16-byte GetBytes.
            tmp[end] = TrNum;

            return tmp;
        }
    }

    /// <summary>ファイル管理テーブルのデータ名称および登録バイト数、ダミーの16バイト</summary>
    public class DataFileDtIdx
    {
        /// <summary>
        /// Declaration order differs from byte order. GetBytes writes AdrNm at 0 to 7, Len at 8 to
        /// 9, Dummy1 at 10 to 11 and Dummy2 at 12 to 15.
        /// </summary>
        public UInt16 Len;  	// AD2 登録バイト数
        public UInt16 Dummy1;// AD3 [ダミー]
        public UInt32 Dummy2;	// AD4 [ダミー]

        public byte[] AdrNm = new byte[8];
        public byte[] GetBytes()
        {
            byte[] tmp = new byte[16];
            int end = 0;
            AdrNm.CopyTo(tmp, end);
            end = end + 8;
            // Len uses the same low-byte-first rule. For example, 0x0102 gives tmp[8]=0x02 and
            // tmp[9]=0x01.
            tmp[end + 1] = (byte)(Len >> 8);
            tmp[end + 0] = (byte)(Len);
            end = end + 2;
            tmp[end + 1] = (byte)(Dummy1 >> 8);
            tmp[end + 0] = (byte)(Dummy1);
            end = end + 2;
            tmp[end + 3] = (byte)(Dummy2 >> 24);
            tmp[end + 2] = (byte)(Dummy2 >> 16);
            tmp[end + 1] = (byte)(Dummy2 >> 8);
            tmp[end + 0] = (byte)(Dummy2);
            // The Dummy2 writes fill offsets 12 to 15, so the 16-byte array is complete without
            // advancing end.
            return tmp;
        }
    }

    /// <summary>トリガコード条件テーブル V1</summary>
    public class DataFileCdtnV1
    {
        public byte Trg1;	//DC1 トリガーCODE
        public byte Trg2;	// DC2 n00N
    }

    /// <summary>トリガコード条件テーブル V2</summary>
    public class DataFileCdtnV2
    {
        /// <summary>
        /// Unlike V1's two single bytes, V2 holds each trigger as a 16-byte array, next to a data
        /// type and a 64-byte item name.
        /// </summary>
        public UInt16 DtType;	// DC1 データタイプ
        public UInt16 Dummy;	// DC2 [ダミー]
        public byte[] ItName = new byte[64];	// DC3
        public byte[] Trg1 = new byte[16];	// DC4 トリガーCODE
        public byte[] Trg2 = new byte[16];	// DC5 n00N
    }
}
