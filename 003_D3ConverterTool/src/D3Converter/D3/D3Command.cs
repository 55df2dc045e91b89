/*
 * Converts a D3 log set into one .das output file per cable (KtNo). The set is one header file
 * plus a series of data files, and every block in them is stored with its nibbles swapped and its
 * bits inverted. LoadD3LogFile decodes the header and matches each unit against SetteiList and the
 * LoadKishuInfo table to build per-cable lists of data slots, and FhdDtFileCreate writes each
 * output's header and index. LoadLogDataFile then walks the data files record by record:
 * CheckSaveData and MmgMDataSet keep the newest record for every matching slot, and
 * FhdDtFileAppend writes a snapshot of all slots to every output at each interval tick. Finally
 * the start time, snapshot count and header size are patched into fixed offsets of each output
 * header. The conversion state lives in fields (svfl, logFile, Tick, SetTickFlg, prgIdx, MOkishu),
 * so calls on one instance must not overlap, and _usrInpt and SetteiList must be set before
 * LoadD3LogFile.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

using DataTable;

namespace D3Converter.D3
{
    public class D3Command
    { //const

        public const String TABLE = "table";
        public const String D3_MODEL_FOLDER = "D3Model";
        public const String D3_DATA_FOLDER = "D3Data";
        public const String D3_CUSTOMINFO_EXTENSION = ".dak";
        public const String D3_DATA_EXTENSION = ".das";
        public const int D3_CUSTOMINFO_VERSION_MAJOR = 1;
        public const int D3_CUSTOMINFO_VERSION_MINOR = 50;
        public const String TYPE3_SET_FILE = "type3.set";

        public const int ADP_PKBUF = 256;
        public const int FileNameLen = 32;
        public const int KishuNameLen = 64;

        public const int KtbDataLen = 8;
        private const int KtbFsclLen = 8;  //ktb.fscl	1-8
        private const int KtbCmdNum = 24;

        public const int FHD_CBUF_NUM = 128;
        public const int FHD_CBUF_SIZ = 64;

        public const int AiconNum = 256;	//Air condition number
        public const int MaxAdr = 256;
        public const int MaxDataPoint = 121;
        public const int MaxPreTrigTm = 3600;
        public const int MaxDataLen = 256;
        public const int MaxSdBuff = 512;

        public const int DatStIdx = 0;
        public const int DatMrg = 0;

        /// <summary>
        /// PR_MASK (binary 11100) keeps bits 2 to 4 of the first record-header byte. PR_IN,
        /// PR_ZONE, PR_OU and PR_CU are values of those bits, and CheckSaveData maps only PR_OU,
        /// PR_IN and PR_CU to a unit type.
        /// </summary>
        public const int PR_MASK = 28;
        public const int PR_IN = 16;
        public const int PR_ZONE = 12;
        public const int PR_OU = 8;
        public const int PR_CU = 20;

        public const int D3_PR = 0;
        public const int D3_SA = 1;
        public const int D3_OPC = 5;
        public const int D3_D0 = 6;
        public const int D3_D3 = 9;
        public const int D3_D4 = 10;
        public const int D3_D5 = 11;
        public const int D3_D6 = 12;
        public const int D3_D7 = 13;
        public const int D3_D14 = 20;

        public const int ROMNO_1 = 6;
        public const int ROMNO_2 = 7;
        public const int ROMNO_3 = 8;
        public const int ROMNO_4 = 9;
        public const int AN_ADR = 10;
        public const int KCD1_60 = 11;
        public const int KCD2_60 = 12;
        public const int KCD1_61 = 11;
        public const int KCD2_61 = 12;
        public const int SCD_90 = 12;
        public const int KCD1_90 = 13;
        public const int KCD2_90 = 14;

        private const int NMP_CU_ITEM = 60;
        private const int REM_TOUT = 15;
        private const int NMD_D3_TOUT = 300;

        public const int Record_Stop = 0;
        public const int Record_Start = 1;

        public const int Record_No = 0;
        public const int Record_Yes = 1;
        public const int Record_Manual = 0;
        public const int Record_Auto = 1;
        public const int Record_TimeDefault = 30;   //("30秒"対応可能な切替機種で、60秒を設定できない場合は、初期値を30秒とします)
        public const int Record_Interval_5 = 5;     //保存間隔(5秒)
        public const int Record_Interval_10 = 10;   //保存間隔(10秒)
        public const int Record_Interval_20 = 20;   //保存間隔(20秒)
        public const int Record_Interval_30 = 30;   //保存間隔(30秒)
        public const int Record_Interval_60 = 60;   //保存間隔(60秒)
        public const int Record_Interval_120 = 120; //保存間隔(120秒)
        public const int Record_Interval_180 = 180; //保存間隔(180秒)
        public const int Record_Interval_300 = 300; //保存間隔(300秒)
        public const int Record_Interval_600 = 600; //保存間隔(600秒)

        public const int MAX_MEM_NUM = 36;

        /* AVR Con 定義 */
        private const uint DORRITOR_ADDRESS = 0x00;
        public const ushort DORRITOR_READ_MAX_SIZE = 0xF0;

        /// <summary>
        /// File versions found in the header's first field. LoadD3LogFile compares only against
        /// FHD_SVDT_D3N, which selects the 205-byte unit record with model, serial and place
        /// strings; any other version uses the 12-byte record.
        /// </summary>
        private const int FHD_SVDT_VER = 3;
        private const int FHD_SVDT_D3_V1 = 0;
        private const int FHD_SVDT_LOG = 1;
        private const int FHD_SVDT_D3N = 2;

        /// <summary>
        /// Save mode for which FhdTmpDtfClear deletes const*.das files.
        /// </summary>
        private const int FHD_SMD_CNST = 0x01;

        private const int ER1_TIM_BADVAL = 0x4;    //I/F(2)&0x1C;
        private const int ER1_DAS_RDERR = 0x8;     //I/F(2)&0x1C;

        private const int ER2_MMG_RFULL = 0x40;    //enable Read FIFO port of AVR'
        private const int ER2_MMG_TFULL = 0x80;    //enable Write FIFO port of AVR'
        private const int ER2_TM_SKIP   = 0x1000;  //Time Data Skip (computer Time Error)
        private const int ER2_TM_REVERCE   = 0x2000;  //Time Data Skip (computer Time Error)
        private const int ER2_ADP_ULCHR = 0x100;   //I/F(2)&0xFE00;	UART Frame Error
        private const int ER2_ADP_BCC   = 0x200;   //I/F(2)&0xFE00; UART Block Check sum Error
        private const int ER2_ADP_ETX   = 0x400;   //I/F(2)&0xFE00; UART End code Error (No ETX)
        private const int ER2_ADP_CMD   = 0x800;  //I/F(2)&0xFE00; Null Command Error

        private const int ER3_KTB_FILE   = 0x100;   //I/F(4)&0xFFFE00  	D3 check setting file Err
        private const int ER3_CSV_OPEN   = 0x10000; //I/F(4)&0xFFFE00 D3 data File Open Error
        private const int ER3_CSV_DSKFULL = 0x20000;//I/F(4)&0xFFFE00 D3 data File Open Error
        private const int ER3_SV_DSKFULL   = 0x40000; //Device Full
        private const int ER3_D3L_OPEN   = 0x1000000; //I/F(4)&0xFFFE00 Log file Open Error
        private const int ER3_D3L_DSKFULL   = 0x200000; //Log fl Write Error

        /// <summary>
        /// Error bit sets. In this class only ErrorLevel3 is set, with ER3_SV_DSKFULL, when a
        /// header write to an output file reports failure.
        /// </summary>
        int ErrorLevel1, ErrorLevel2, ErrorLevel3;

        /// <summary>
        /// Input file names, folders and snapshot interval. It must be assigned before
        /// LoadD3LogFile, which reads every one of its members.
        /// </summary>
        public userInput _usrInpt;
        /// <summary>
        /// One output description per cable, in header order. CheckSaveData fills its slots and
        /// FhdDtFileAppend writes them; both look entries up by KtNo.
        /// </summary>
        private List<OutFileTable> svfl = new List<OutFileTable>();
        /// <summary>
        /// Model name passed to FhdDtFileCreate for the output header. It is set from a cable's
        /// first unit only when that unit matches a SetteiList entry; otherwise the value from an
        /// earlier cable, or the initial zero buffer, is reused.
        /// </summary>
        private byte[]MOkishu = new byte[FHD_CBUF_SIZ];

        public String type3Path;                   // type3変換時の、type3.setのパス
        /// <summary>
        /// Byte offsets in each output header where StrtTm, DatNum and HdSize are patched after all
        /// data files are read.
        /// </summary>
        private const int StrtTmPos = 220;
        private const int DtNumPos = 228;
        private const int HdSizePos = 236;

        /// <summary>
        /// Encoded read sizes: HSize1 is the file header and HSize2 each cable record. HSize3 and
        /// HSize3Ver2 are each unit record for older files and for version FHD_SVDT_D3N, and HSize4
        /// is each record header in the data files.
        /// </summary>
        private const int HSize1 = 168;
        private const int HSize2 = 8;
        private const int HSize3 = 12;
        private const int HSize3Ver2 = 205;
        private const int HSize4 = 7;
        /// <summary>
        /// Length of the record header kept in front of every stored data body. Table lengths get
        /// it added (DatLen = Len + 6) and record lengths get it removed.
        /// </summary>
        public const int DtHdLen = 6;

        /// <summary>
        /// interval is the snapshot spacing in seconds; LoadLogDataFile divides by it, so zero
        /// makes the first timed record throw. The inDFName files are processed in array order, and
        /// the day rollover count restarts with each file.
        /// </summary>
        public class userInput
        {
            public String inHFName;
            public String[] inDFName;
            public String inPath;		//対象のプロジェクトフォルダ
            public String outPath;	//出力先ファイル("out"フォルダの配下)
            public int interval;
        }

        public DateTime StartDate { get; set; }

        /// <summary>
        /// Reverses the on-disk encoding byte by byte: it swaps the two nibbles, then inverts all
        /// bits. For example 0x12 becomes 0x21 and then 0xDE. The result has the input's length,
        /// and the input array is left unchanged.
        /// </summary>
        public byte[] DecodeType3Data(byte[] data)
        {
            byte[] mkData = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                byte wkByte = (byte)((data[i] >> 4 & 0x0F) + ((data[i] << 4) & 0xf0));
                mkData[i] = (byte)(~wkByte);
            }
            return mkData;
        }

        //データファイルのバイト長
        public long GetFileLen(String[] LogDPath)
        {
            // Adds up the byte lengths of all listed files by opening each one. It returns -1 as
            // soon as one cannot be opened, and 0 for an empty array.
            long nFileLen = 0;
            for (int i = 0; i < LogDPath.Length; i++)
            {
                RW.FileRW _rw = new RW.FileRW();
                long dfLen = 0;
                if (!_rw.OpenReadBinary(LogDPath[i], ref dfLen))
                {
                    return (-1);
                }
                _rw.CloseReadBinary();
                nFileLen += dfLen;
            }
            return nFileLen;
        }

        /// <summary>
        /// Replaces nByteAry with a decoded copy of rData. Every block read from the header or data
        /// files passes through here before fields are taken out of it.
        /// </summary>
        private void GetByteAry(byte[] rData, ref byte[] nByteAry)
        {
            nByteAry = DecodeType3Data(rData);
        }

        /// <summary>
        /// Parsed header of the current conversion: the file header fields plus one LogKtTable per
        /// cable, holding its units.
        /// </summary>
        public LogFileTable logFile;
        public String LogFPath;
        /// <summary>
        /// Total length of the data files finished so far. It is added to the position in the
        /// current file so progress runs across all files.
        /// </summary>
        long prgIdx = 0;

        /// <summary>
        /// Time_t of the next snapshot. It is kept across data files so the timeline continues, and
        /// is set once per load from the first timed record while SetTickFlg is false.
        /// </summary>
        uint Tick;
        bool SetTickFlg=false, WriteFlg=false;

        //---------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------
        public bool LoadD3LogFile(LoadKishuInfo ksh, Action<int> progress, Func<bool> canceled)
        {
            // Starts from an empty output list and unset tick flags, so a second call on the same
            // instance does not mix its outputs or timeline with the first.
            svfl.Clear();

            SetTickFlg = false;
            WriteFlg = false;
            RW.FileRW _rw = new RW.FileRW();
            long LogFLen = 0;
            // The header file sits directly in the input folder, while the data file names in
            // inDFName are opened as given.
            LogFPath = _usrInpt.inPath + "/" + _usrInpt.inHFName;
            //データファイル１個分の全バイト数取得
            if (!_rw.OpenReadBinary(LogFPath, ref LogFLen))
            {
                return false;
            }
            // A header shorter than the 168-byte fixed part cannot be decoded, so the load fails
            // before anything is created.
            if (LogFLen < HSize1)
            {
                _rw.CloseReadBinary();
                return false;
            }
            //--------------
            // ファイルヘッダ部分
            //--------------
            byte[] rgHeaderb = _rw.ReadBinary(HSize1);
            byte[] stHeaderb = null;
            GetByteAry(rgHeaderb, ref stHeaderb);

            // Fields are cut from the decoded header in order, with sizes taken from the header
            // table, and ptr tracks the running offset. FileVersion decides the unit record layout
            // read below.
            logFile = new LogFileTable();
            int ptr = 0;
            byte[] wkFileVersion = new byte[logFile.fileH.FVSize];
            System.Buffer.BlockCopy(stHeaderb, ptr, wkFileVersion, 0, wkFileVersion.Length);
            logFile.fileH.FileVersion = BitConverter.ToInt16(wkFileVersion, 0);
            ptr += wkFileVersion.Length;

            byte[] wStTime = new byte[logFile.fileH.STSize];
            System.Buffer.BlockCopy(stHeaderb, ptr, wStTime, 0, wStTime.Length);
            logFile.fileH.StTime = BitConverter.ToUInt32(wStTime, 0);
            ptr += wStTime.Length;

            byte[] wCstId = new byte[logFile.fileH.CISize];
            System.Buffer.BlockCopy(stHeaderb, ptr, wCstId, 0, wCstId.Length);
            logFile.fileH.CstId = wCstId;
            ptr += wCstId.Length;

            byte[] wCstName = new byte[logFile.fileH.CNSize];
            System.Buffer.BlockCopy(stHeaderb, ptr, wCstName, 0, wCstName.Length);
            logFile.fileH.CstName = wCstName;
            ptr += wCstName.Length;

            byte[] wNtmapName = new byte[logFile.fileH.NMNSize];
            System.Buffer.BlockCopy(stHeaderb, ptr, wNtmapName, 0, wNtmapName.Length);
            logFile.fileH.NtmapName = wNtmapName;
            ptr += wNtmapName.Length;

            byte[] wKtNum = new byte[logFile.fileH.KNSize];
            System.Buffer.BlockCopy(stHeaderb, ptr, wKtNum, 0, wKtNum.Length);
            logFile.fileH.KtNum = BitConverter.ToInt16(wKtNum, 0);
            ptr += wKtNum.Length;

            // A header with no cable records, or a negative count, is rejected; nothing has been
            // written yet at this point.
            if (logFile.fileH.KtNum <= 0)
            {
                _rw.CloseReadBinary();
                return false;
            }
            //--------------
            // ケーブル情報部分
            //--------------

            for (int k = 0; k < logFile.fileH.KtNum; k++)
            {
                // Each cable gets one output description and one parsed record. The 8-byte cable
                // record carries KtNo, ROMno and the unit count, which controls how many unit
                // records follow.
                var Out = new OutFileTable();
                LogKtTable logKt = new LogKtTable();
                byte[] rgKtb = _rw.ReadBinary(HSize2);
                byte[] stKtb = null;
                GetByteAry(rgKtb, ref stKtb);

                ptr = 0;
                byte[] wKtNo = new byte[logKt.KNSize];
                System.Buffer.BlockCopy(stKtb, ptr, wKtNo, 0, wKtNo.Length);
                logKt.KtNo = BitConverter.ToUInt16(wKtNo, 0);
                ptr += wKtNo.Length;

                byte[] wROMno = new byte[logKt.RNSize];
                System.Buffer.BlockCopy(stKtb, ptr, wROMno, 0, wROMno.Length);
                logKt.ROMno = BitConverter.ToUInt32(wROMno, 0);
                ptr += wROMno.Length;

                byte[] wAirNum = new byte[logKt.ANSize];
                System.Buffer.BlockCopy(stKtb, ptr, wAirNum, 0, wAirNum.Length);
                logKt.AirNum = BitConverter.ToInt16(wAirNum, 0);
                ptr += wAirNum.Length;

                //--------------
                // 室内機情報部分
                //--------------
                for (int i = 0; i < logKt.AirNum; i++)
                {
                    byte[] rgAcInfob;
                    // Version FHD_SVDT_D3N unit records add 64-byte model, serial and place fields
                    // and a sub-address byte. If the code and mask fields are two bytes each, the
                    // older layout adds up to 2+2+7+1 = 12 bytes and the newer one to 12+3×64+1 =
                    // 205.
                    if (logFile.fileH.FileVersion == FHD_SVDT_D3N)
                    {
                        rgAcInfob = _rw.ReadBinary(HSize3Ver2);
                    }
                    else
                    {
                        rgAcInfob = _rw.ReadBinary(HSize3);
                    }
                    byte[] stAcInfob = null;
                    GetByteAry(rgAcInfob, ref stAcInfob);

                    AcInfoTable stAcInfo = new AcInfoTable();
                    ptr = 0;

                    byte[] wKcd = new byte[stAcInfo.KCSize];
                    System.Buffer.BlockCopy(stAcInfob, ptr, wKcd, 0, wKcd.Length);
                    stAcInfo.Kcd = BitConverter.ToUInt16(wKcd, 0);
                    ptr += wKcd.Length;

                    byte[] wKmsk = new byte[stAcInfo.KMSize];
                    System.Buffer.BlockCopy(stAcInfob, ptr, wKmsk, 0, wKmsk.Length);
                    stAcInfo.Kmsk = BitConverter.ToUInt16(wKmsk, 0);
                    ptr += wKmsk.Length;

                    stAcInfo.Hcd = stAcInfob[ptr++];
                    stAcInfo.Hmsk = stAcInfob[ptr++];
                    stAcInfo.AcType = stAcInfob[ptr++];
                    stAcInfo.AcNo = stAcInfob[ptr++];
                    stAcInfo.AuAdr = stAcInfob[ptr++];
                    stAcInfo.SubNo = stAcInfob[ptr++];
                    stAcInfo.AnAdr = stAcInfob[ptr++];
                    // These arrays stay zero-filled for older versions. Only the FHD_SVDT_D3N
                    // branch fills them, and only that branch copies them into the saved unit
                    // info.
                    byte[] kishu = new byte[KishuNameLen];
                    byte[] kiban = new byte[KishuNameLen];
                    byte[] place = new byte[KishuNameLen];
                    byte scAdr =0;

                    if (logFile.fileH.FileVersion == FHD_SVDT_D3N)
                    {
                        for (int n = 0; n < kishu.Length; n++)
                        {
                            kishu[n] = stAcInfob[ptr++];
                        }
                        for (int n = 0; n < kiban.Length; n++)
                        {
                            kiban[n] = stAcInfob[ptr++];
                        }
                        for (int n = 0; n < place.Length; n++)
                        {
                            place[n] = stAcInfob[ptr++];
                        }
                        scAdr = stAcInfob[ptr++];
                    }

                    stAcInfo.Dummy = stAcInfob[ptr++];

                    // The unit is identified by the first SetteiList entry whose code and mask
                    // pairs all equal the unit's. A unit with no such entry is still kept in
                    // logKt, but it gets no output entry and no data slots.
                    foreach (DataTable.SetteiTable sT in SetteiList)
                    {
                        if (sT.Kcd == stAcInfo.Kcd && sT.Kmsk == stAcInfo.Kmsk &&
                            sT.Hcd == stAcInfo.Hcd && sT.Hmsk == stAcInfo.Hmsk)
                        {
                            DataTable.DataFileAcInfo SaveCd = new DataTable.DataFileAcInfo();
                            SaveCd.File    = _encoding.GetBytes(sT.File);
                            SaveCd.Kishu   = _encoding.GetBytes(sT.Name);
                            // For older versions, the model name of the cable's first unit becomes
                            // the output's model name.
                            if(i==0)
                            {
                                MOkishu = SaveCd.Kishu;
                            }

                            // For older files, Kiban and Place get FileNameLen in their first byte
                            // and 0 in their second. The FHD_SVDT_D3N branch replaces both arrays
                            // with the values read from the record.
                            SaveCd.Kiban[0] = FileNameLen;
                            SaveCd.Kiban[1] = 0;
                            SaveCd.Place[0] = FileNameLen;
                            SaveCd.Place[1] = 0;
                            SaveCd.AcType  = stAcInfo.AcType;
                            SaveCd.AcNo    = stAcInfo.AcNo;
                            SaveCd.AuAdr   = stAcInfo.AuAdr;
                            SaveCd.SubNo   = stAcInfo.SubNo;
                            SaveCd.AnAdr   = stAcInfo.AnAdr;
                            // 0xFF is stored for older versions, whose records have no sub-address
                            // byte; the FHD_SVDT_D3N branch overwrites it.
                            SaveCd.ScAdr   = 0xFF;

                            if (logFile.fileH.FileVersion == FHD_SVDT_D3N)
                            {
                                if (i == 0)
                                {
                                    // For the first unit, the stored model string is decoded as
                                    // Shift_JIS, its NUL bytes are removed and the last
                                    // '@'-separated part is kept. "X@Y" gives "Y", and a string
                                    // without '@' is kept whole.
                                    string[] wkkishu = System.Text.Encoding.GetEncoding("shift_jis").GetString(kishu).Replace("\0", "").Split('@');
                                    MOkishu = _encoding.GetBytes(wkkishu[wkkishu.Length - 1]);
                                }
                                SaveCd.Kishu = kishu;
                                SaveCd.Kiban = kiban;
                                SaveCd.Place = place;
                                SaveCd.ScAdr = scAdr;
                            }

                            KishuInfoTable kTbl;
                            // The data table for the unit's file name gives one index entry and
                            // one data slot per item. Each slot's DatLen adds the 6-byte record
                            // header to the item length, so a 10-byte item gets DatLen 16, and the
                            // sum is cast to a byte. When no table is found, the unit is listed
                            // with no slots.
                            if (ksh.MmgKtblGet(sT.File, out kTbl))
                            {
                                SaveCd.DkNum = (byte)kTbl.Data.Count;
                                foreach (var tbl in kTbl.Data)
                                {
                                    DataFileDtIdx df = new DataFileDtIdx();
                                    df.AdrNm = _encoding.GetBytes(tbl.AdrName);
                                    df.Len = (ushort)tbl.Len;
                                    df.Dummy1 = 0;
                                    df.Dummy2 = 0;
                                    SaveCd.DtIdxList.Add(df);

                                    // The slot holds the address, sub number, type, opcode name
                                    // and offset/mask/code that CheckSaveData uses to route
                                    // records into it.
                                    UntenDatTbl utbl = new UntenDatTbl();
                                    utbl.AuAdr = stAcInfo.AuAdr;
                                    utbl.SubNo = stAcInfo.SubNo;
                                    utbl.AcType = stAcInfo.AcType;
                                    utbl.AdrNm = df.AdrNm;
                                    utbl.DatLen = (byte)(df.Len + DtHdLen);
                                    utbl.Ofs = sT.Ofs;
                                    utbl.Hcd = stAcInfo.Hcd;
                                    utbl.Hmsk = stAcInfo.Hmsk;
                                    Out.UntenDatList.Add(utbl);
                                }
                            }
                            Out.AcInfoList.Add(SaveCd);

                            break;
                        }
                    }
                    logKt.LogAcInfoList.Add(stAcInfo);
                }
                // Out must be in svfl before FhdDtFileCreate runs, because that method finds its
                // output by KtNo in svfl. A failed create stops the load, leaving the outputs
                // already created for earlier cables.
                Out.KtNo = logKt.KtNo;
                svfl.Add(Out);
                logFile.fileH.LogKtList.Add(logKt);

                //出力ファイル設定(ヘッダ部分)
                if (!FhdDtFileCreate(logKt, MOkishu))
                {
                    _rw.CloseReadBinary();
                    return false;
                }
            }
            // Nothing more is read from the header file, so it is closed before the data files.
            _rw.CloseReadBinary();
            //--------------
            // ケーブル別運転データログ部分
            //--------------
            prgIdx = 0;
            // Progress and the tick restart for the data pass. SetTickFlg is still false here, so
            // the first timed record sets the real first tick.
            Tick = 0;

            // Data files are read strictly in order, because day rollover, tick placement and
            // progress all depend on the records before. Any failure or cancellation ends the load
            // with false.
            for (int j = 0; j < _usrInpt.inDFName.Length; j++)
            {
                if (!LoadLogDataFile(_usrInpt.inDFName[j], progress, canceled))
                {
                    return false;
                }
            }

            //--------------
            // 記憶データ書き込み設定
            //--------------
            for (int i=0; i < logFile.fileH.KtNum; i++)
            {
                foreach (LogKtTable stKt in logFile.fileH.LogKtList)
                {
                    //ktb中からのKTNOを出力ファイルのKTNOに修正する
                    int j = stKt.KtNo;
                    for (int k = 0; k < svfl.Count; k++)
                    {
                        if (svfl[k].KtNo == stKt.KtNo)
                        {
                            j = k;
                        }
                    }

                    if(!_rw.OpenWriterBinary(svfl[j].FName,false,false))
                    {
                        return false;
                    }

                    bool WrFlag = _rw.FlushBin();
                    WrFlag = _rw.SeekBin(StrtTmPos, false);
                    byte[] StTm = BitConverter.GetBytes(svfl[j].H.V1.StrtTm);
                    WrFlag = _rw.Write(StTm);

                    WrFlag = _rw.SeekBin(DtNumPos, false);
                    byte[] DtNum = BitConverter.GetBytes(svfl[j].H.V1.DatNum);
                    WrFlag = _rw.Write(DtNum);

                    WrFlag = _rw.SeekBin(HdSizePos, false);
                    byte[] HdSize = BitConverter.GetBytes(svfl[j].H.V1.HdSize);
                    WrFlag = _rw.Write(HdSize);

                    _rw.CloseWriter();
                    if (!WrFlag)
                    {
                        ErrorLevel3 |= ER3_SV_DSKFULL;
                        return false;
                    }
                }
            }

            // The same three-field patch, applied to each output description in svfl directly.
            foreach (OutFileTable svf in svfl)
            {
                if(!_rw.OpenWriterBinary(svf.FName,false,false))
                {
                    return false;
                }

                bool WrFlag = _rw.FlushBin();
                WrFlag = _rw.SeekBin(StrtTmPos,false);
                byte[] StTm = BitConverter.GetBytes(svf.H.V1.StrtTm);
                WrFlag = _rw.Write(StTm);

                WrFlag = _rw.SeekBin(DtNumPos, false);
                byte[] DtNum = BitConverter.GetBytes(svf.H.V1.DatNum);
                WrFlag = _rw.Write(DtNum);

                WrFlag = _rw.SeekBin(HdSizePos, false);
                byte[] HdSize = BitConverter.GetBytes(svf.H.V1.HdSize);
                WrFlag = _rw.Write(HdSize);

                _rw.CloseWriter();
                if (!WrFlag)
                {
                    ErrorLevel3 |= ER3_SV_DSKFULL;
                    return false;
                }
            }

            return true;
        }

        //---------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------
        private bool LoadLogDataFile(String dfPath, Action<int> progress, Func<bool> canceled)
        {
            // Each record starts with a 7-byte encoded header. Byte 1 marks a timed record when it
            // is 0x01, bytes 2 to 4 are BCD hour, minute and second, and byte 0 minus 6 is the
            // number of body bytes that follow, the first 6 of which are the record header. With
            // byte 0 = 20, the body is 14 bytes: 6 header and 8 data.
            RW.FileRW _rw = new RW.FileRW();

            long LDHPos = 0;
            long LDFLen = 0;

            if (!_rw.OpenReadBinary(dfPath, ref LDFLen))
            {
                return false;
            }

            uint interval = (uint)_usrInpt.interval;

            // bkMin holds the previous record's raw hour byte and KokRo the days added. Both
            // restart per file, since each file's date comes from its own name.
            int bkMin = -1;
            int KokRo = 0;

	        do
	        {
                LogFileData LogD3 = new LogFileData();
                byte[] rgLogDHb = _rw.ReadBinary(HSize4);
                byte[] stLogDHb = null;
                GetByteAry(rgLogDHb, ref stLogDHb);

                LDHPos = _rw.GetPosition();

                // Records whose second header byte is not 0x01 are passed over after their 7
                // header bytes; no body is read for them.
                if (stLogDHb[1] == 0x01)
                {
                    LogD3.Len = stLogDHb[0] - DtHdLen;

                    //データヘッダ読み込み時のファイルポインタ位置より、
                    //「データ部分のデータ長」と「次のデータヘッダ」を読み込めるデータ長があるかどうかを確認する。
                    long FptRem = LDFLen - LDHPos;
		            // When fewer bytes remain than the body needs, the tail is consumed and the
		            // file counts as done. This is a normal end, not an error.
		            if (FptRem < LogD3.Len)
		            {
                        //何も読み込まず、スキップ
                        rgLogDHb = _rw.ReadBinary((int)FptRem);
                        _rw.CloseReadBinary();
                        prgIdx += LDFLen;
                        return true;             // データファイルのファイルサイズに達した場合は、終了処理
                    }

                    // The date comes from the file name: the 8 characters after the last '_', in
                    // yyyyMMdd form, get slashes inserted to read as yyyy/MM/dd. A name with fewer
                    // than 8 characters after the last '_' makes Substring throw.
                    string fname = Path.GetFileName(dfPath);
                    int tmPtr = fname.LastIndexOf("_")+1;
                    string date = fname.Substring(tmPtr, 8).Insert(4, "/").Insert(7, "/");

                    string Hr = Bcd2Int(stLogDHb[2]);
                    string Mi = Bcd2Int(stLogDHb[3]);
                    string Se = Bcd2Int(stLogDHb[4]);

                    DateTime dt = new DateTime();

                    // The record is processed only if the built text parses as a date and time.
                    if (DateTime.TryParse(date + " " + Hr + ":" + Mi + ":" + Se,out dt))
                    {
                        // A falling raw hour byte, for example 0x23 followed by 0x00, is taken as
                        // passing midnight. One more day is then added to this record and to every
                        // later record of the file.
                        if (bkMin > stLogDHb[2])
                        {
                            KokRo++;
                        }
                        bkMin = stLogDHb[2];
                        dt = dt.AddDays(KokRo);

                        // The local wall-clock time is converted to UTC and then to seconds since
                        // the Unix epoch. ToUniversalTime treats the parsed value, whose kind is
                        // unspecified, as local time.
                        LogD3.srTime = Get_time_t(dt.ToUniversalTime());
                        if (!SetTickFlg)
                        {
                            // The first tick is the next interval multiple strictly above the
                            // first record's time. With srTime 1000 and interval 30, 1000/30 = 33
                            // and the tick is 34×30 = 1020; a time of 990 also gives 1020.
                            Tick = (LogD3.srTime / interval + 1) * interval;
                            SetTickFlg = true;
                        }

                        // Before this record is stored, one snapshot is appended for every tick it
                        // has passed, so each snapshot holds only data received up to its tick.
                        // With Tick 1020, interval 30 and a record at 1085, snapshots are written
                        // at 1020, 1050 and 1080 and Tick becomes 1110. A record exactly at the
                        // tick waits for a later record to trigger that snapshot.
                        while (LogD3.srTime > Tick)
                        {
                            if (!FhdDtFileAppend(Tick))
                            {
                                _rw.CloseReadBinary();
                                return false;
                            }
                            Tick += interval;
                        }

                        // The body is read even when it holds no data bytes, so the file position
                        // stays on record boundaries.
                        byte[] rgDatab = _rw.ReadBinary(LogD3.Len);

                        // Only bodies longer than the 6-byte record header carry data. Such a body
                        // is decoded, split into Head and Dat, adjusted by MmgD3dataModify and
                        // then routed by CheckSaveData.
                        if (LogD3.Len > DtHdLen)
                        {
                            byte[] stDatab = null;
                            int Index = 0;
                            GetByteAry(rgDatab, ref stDatab);
                            LogD3.Head = new byte[DtHdLen];
                            System.Buffer.BlockCopy(stDatab, Index, LogD3.Head, 0, DtHdLen);
                            Index += DtHdLen;

                            int Def = LogD3.Len - DtHdLen;
                            LogD3.Dat = new byte[Def];
                            System.Buffer.BlockCopy(stDatab, Index, LogD3.Dat, 0, Def);

                            MmgD3dataModify(LogD3);
                            CheckSaveData(LogD3);
                        }
                        LDHPos = _rw.GetPosition();
                    }
                }
                // Cancellation is checked after each record; it closes the file and makes the
                // whole load return false.
                if (canceled != null && canceled())
                {
                    _rw.CloseReadBinary();
                    return false;
                }
                if (progress != null)
                {
                    // The reported value is the byte position across all data files, divided by
                    // 100.
                    progress((int)(prgIdx + LDHPos) / 100);
                }

 
            } while (LDHPos != LDFLen);
            // Counts this file's full length as done, so progress for the next file starts after
            // it.
            prgIdx += LDFLen;    // 次ファイルでのループカウンタ制御用

            //データファイルクローズ
            _rw.CloseReadBinary();
            return true;
        }

        private void MmgD3dataModify(LogFileData logD3)
        {
            // This runs before CheckSaveData, so the replaced opcode in Head[5] is the one matched
            // against slot addresses. The test reads the low 6 bits of Head[0] and the sixth data
            // byte, and Dat must be longer than 6 bytes to be examined.
            if (logD3.Dat.Length <= DtHdLen)
            {
                return;
            }
            if ((logD3.Head[0]&0x3F) == 0x31 && logD3.Head[5] == 0xE0 && logD3.Dat[5] == 0x81)
            {
                logD3.Head[5] = 0xE1;	//E0→E1 異常履歴記憶要求 変換
            }
        }

        //---------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------
        private string Bcd2Int(byte bcd)
        {
            // Reads the byte as two decimal digits, high nibble as tens and low nibble as units:
            // 0x59 gives "59". Nibbles above 9 are not checked, so 0x1A gives "20".
            int low = (bcd & 0x0F);
            int high = ((bcd >> 4) & 0x0F);

            int ten = high * 10;
            int value = (ten + low);

            return value.ToString();
        }

        //---------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------
        private void CheckSaveData(LogFileData logd3)
        {
            // Data of 6 bytes or less is ignored, matching the guard in MmgD3dataModify.
            if (logd3.Dat.Length <= DtHdLen)
            {
                return;
            }

            byte AUAdr = logd3.Head[1];                 //AUADR設定
            int PrHd = logd3.Head[0] & PR_MASK;        //データ記憶要求/通信状態/インテリジェントセットアップ種別
            byte OpC = logd3.Head[5]; //オペレーションコード。

            // Record classes other than PR_OU, PR_IN and PR_CU keep -1. No byte-typed AcType in a
            // slot can equal -1, so such records are stored nowhere.
            int AcType = -1;
            switch (PrHd)
            {
                case PR_OU:
                    AcType = (int)ACTYPE.Outdoor;
                    break;
                case PR_IN:
                    AcType = (int)ACTYPE.Indoor;
                    break;
                case PR_CU:
                    AcType = (int)ACTYPE.Central;   //総括データ、変換するためと、checker3データで0x32モードと合わせるため
                    break;
            }

            // Every slot of every output is checked, so one record can fill several slots,
            // including slots in different cable outputs.
            foreach (OutFileTable Svf in svfl)
            {
                foreach (UntenDatTbl Utbl in Svf.UntenDatList)
                {
                    // The slot's opcode name is hex text, so "E0" gives 0xE0, and it must equal
                    // Head[5].
                    string str = System.Text.Encoding.ASCII.GetString(Utbl.AdrNm);
                    int ptr = 0;
                    int AdrBf = FhdHex2Int(str, ref ptr);

                    //KTB記載のデータ有り
                    if (Utbl.AcType == AcType && (Utbl.AuAdr == AUAdr && AdrBf == OpC))
                    {
                        // For non-indoor records with opcode 0xE0, the data byte at the slot's
                        // offset must also match under the mask. With Hmsk 0xF0 and Hcd 0x30, a
                        // byte 0x35 matches and 0x45 does not. Ofs must lie inside Dat.
                        if (AcType != (int)ACTYPE.Indoor && OpC == 0xE0)	//	本体、総括データ
                        {
                            if ((logd3.Dat[Utbl.Ofs] & Utbl.Hmsk) == Utbl.Hcd)
                            {
                                MmgMDataSet(logd3, Utbl);
                            }
                        }
                        else
                        {
                            MmgMDataSet(logd3, Utbl);
                        }
                    }
                }
            }  
        }

        //---------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------
        private int FhdHex2Int(String str, ref int ptr)
        {
             // Parses uppercase hex digits from ptr and stops at the first other character, at the
             // end of the string or at index 64, leaving ptr on the stopping index. "1A" gives 26
             // with ptr 2; lowercase digits stop the scan, and a string with no leading digit
             // gives 0. Each digit shifts the result left 4 bits, so beyond 8 digits the earlier
             // digits are shifted out.
             int wk=ptr;
             int num = 0;

            for ( ; wk < 64; wk++) {
                if(str.Length <= wk){
                    break;
                }
                if (str.Substring(wk,1) == "0")
                {
                    num = num << 4;
                }
                else if (str.Substring(wk, 1) == "1")
                {
                    num = num << 4; num++;
                }
                else if (str.Substring(wk, 1) == "2")
                {
                    num = num << 4; num = num + 2;
                }
                else if (str.Substring(wk, 1) == "3")
                {
                    num = num << 4; num = num + 3;
                }
                else if (str.Substring(wk, 1) == "4")
                {
                    num = num << 4; num = num + 4;
                }
                else if (str.Substring(wk, 1) == "5")
                {
                    num = num << 4; num = num + 5;
                }
                else if (str.Substring(wk, 1) == "6")
                {
                    num = num << 4; num = num + 6;
                }
                else if (str.Substring(wk, 1) == "7")
                {
                    num = num << 4; num = num + 7;
                }
                else if (str.Substring(wk, 1) == "8")
                {
                    num = num << 4; num = num + 8;
                }
                else if (str.Substring(wk, 1) == "9")
                {
                    num = num << 4; num = num + 9;
                }
                else if (str.Substring(wk, 1) == "A")
                {
                    num = num << 4; num = num + 10;
                }
                else if (str.Substring(wk, 1) == "B")
                {
                    num = num << 4; num = num + 11;
                }
                else if (str.Substring(wk, 1) == "C")
                {
                    num = num << 4; num = num + 12;
                }
                else if (str.Substring(wk, 1) == "D")
                {
                    num = num << 4; num = num + 13;
                }
                else if (str.Substring(wk, 1) == "E")
                {
                    num = num << 4; num = num + 14;
                }
                else if (str.Substring(wk, 1) == "F")
                {
                    num = num << 4; num = num + 15;
                }
                else
                {
                    break;
                }
            }

            ptr = wk;
            return num;
        }

        //---------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------
        private void MmgMDataSet(LogFileData logd3, UntenDatTbl utdtTbl)
        {
            // Stores the newest record for a slot: its time of receipt and DatLen as little-endian
            // bytes, the 6-byte record header, and a body of exactly DatLen − 6 bytes.
            int datLen = utdtTbl.DatLen - DtHdLen;

            byte[] rgAchTime = new byte[4];
            rgAchTime[3] = (byte)(logd3.srTime >> 24);
            rgAchTime[2] = (byte)(logd3.srTime >> 16);
            rgAchTime[1] = (byte)(logd3.srTime >> 8);
            rgAchTime[0] = (byte)(logd3.srTime >> 0);

            utdtTbl.RcDt.achvTime = rgAchTime;
            utdtTbl.RcDt.datSize[1] = (byte)(utdtTbl.DatLen >> 8);
            utdtTbl.RcDt.datSize[0] = (byte)(utdtTbl.DatLen >> 0);
            Array.Copy(logd3.Head, utdtTbl.RcDt.hdr, DtHdLen);
            utdtTbl.RcDt.data = new byte[datLen];
            int LD3DatLen = logd3.Len - DtHdLen;

     		// Copies the shorter of the record data and the slot body. With DatLen 16 the body is
     		// 10 bytes, so 14 data bytes are cut to 10, and 6 data bytes leave 4 zero bytes at the
     		// end.
     		if (LD3DatLen < datLen) {
                Array.Copy(logd3.Dat,utdtTbl.RcDt.data, LD3DatLen);
            } else {
                Array.Copy(logd3.Dat, utdtTbl.RcDt.data, datLen);
	        }
		    // Nothing in this class clears RcFlg, so once it is set, every later snapshot repeats
		    // the latest stored record until a newer one replaces it.
		    utdtTbl.RcFlg =true;
        }

        //---------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------
        private int bin2int(String str, ref int ptr, int len, ref ushort data, ref ushort mask)
        {
            // Turns a run of len characters from ptr into a data/mask pair: '1' sets both bits,
            // '0' sets only the mask bit, and any other character leaves both clear as a
            // don't-care position. "1x0" gives data 0b100 = 4 and mask 0b101 = 5. After a full
            // pass, ptr points past the run and 1 is returned; only the last 16 positions survive
            // the ushort shifts.
            data = 0;
            mask = 0;
            int i = ptr;

            for (i = ptr; i < (ptr + len); i++)
            {
                if (str.Substring(i, 1) == "")
                {
                    return 0;
                }
                if (str.Length <= i)
                {
                    break;
                }
                data = (ushort)(data << 1);
                mask = (ushort)(mask << 1);
                if (str.Substring(i, 1) == "0")
                {
                    mask = (ushort)(mask | (0x0001));
                }
                else if (str.Substring(i, 1) == "1")
                {
                    data = (ushort)(data | (0x0001));
                    mask = (ushort)(mask | (0x0001));
                }
            }

            ptr = i;
            return 1;
        }

        //---------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------
        public bool FhdDtFileCreate(LogKtTable logkt, byte[] mokishu)
        {
            // Creates the output for the given cable in three steps. It writes a placeholder
            // header, then writes the unit and index entries while counting units and sizes, then
            // rewrites the header with the counts at offset 0. It returns false when svfl has no
            // entry with that KtNo or when the final header write fails.
            RW.FileRW _rw = new RW.FileRW();

            foreach (OutFileTable Out in svfl)
            {
                if (Out.KtNo == logkt.KtNo)
                {
                    string sver = "Checker3 Data";
                    _encoding.GetBytes(sver).CopyTo(Out.H.V1.Idtfy, 0);
                    Out.H.V1.CId = logFile.fileH.CstId;
                    Out.H.V1.CName = logFile.fileH.CstName;
                    Out.H.V1.OKishu = mokishu;
                    Out.H.V1.KtNo = Out.KtNo;
                    Out.H.V1.ROMno = logkt.ROMno;
                    Out.H.V1.StrtTm = 0;
                    Out.H.V1.DatNum = 0;
                    Out.H.V1.IntvTm = (ushort)_usrInpt.interval;
                    // 320 is only a starting value; HdSize is later taken from the writer's length
                    // after the entries are written.
                    Out.H.V1.HdSize = 320;
                    Out.H.V1.DtSize = 0;
                    Out.H.V1.Dummy1 = 0;
                    Out.H.V1.Dummy2 = 0;
                    Out.H.V1.DtLog = 0;
                    Out.H.V1.OuNum = 0;
                    Out.H.V1.IuNum = 0;
                    Out.H.V1.CuNum = 0;
                    Out.H.V1.AcNum = 0;

                    Out.H.V2.NmapName = logFile.fileH.NtmapName;
                    // The output name is outPath with the cable number appended in uppercase hex
                    // and the .das extension, so KtNo 26 gives a name ending in 1A.das.
                    string Subfolder = System.IO.Path.GetDirectoryName(_usrInpt.outPath);
                    string fName = System.IO.Path.GetFileName(_usrInpt.outPath);
                    string outFile = Subfolder +@"/" + fName;

                    outFile += String.Format("{0:X}.das", logkt.KtNo);
                    Out.FName = outFile;

                    if (!_rw.OpenWriterBinary(Out.FName,false,true))
                    {
                        return false;
                    }

                    _rw.Write(Out.H.GetBytes());

                    // DtSize starts at 4, the size of the tick time at the front of each snapshot.
                    // It grows per index entry by the record header length, DhdLen and the item
                    // length.
                    Out.H.V1.DtSize = 4;
                    Out.H.V1.AcNum += (ushort)Out.AcInfoList.Count;

                    // Units whose type is not outdoor, indoor or central are still written, but
                    // they are counted only in AcNum.
                    foreach (DataFileAcInfo aci in Out.AcInfoList)
                    {
                        if (aci.AcType == (byte)ACTYPE.Outdoor)
                        {
                            Out.H.V1.OuNum++;
                        }
                        else if (aci.AcType == (byte)ACTYPE.Indoor)
                        {
                            Out.H.V1.IuNum++;
                        }
                        else if (aci.AcType == (byte)ACTYPE.Central)
                        {
                            Out.H.V1.CuNum++;
                        }

                        _rw.Write(aci.GetBytes());

                        foreach (DataFileDtIdx idx in aci.DtIdxList)
                        {
                            _rw.Write(idx.GetBytes());

                            Out.H.V1.DtSize += (ushort)(DtHdLen + Out.H.V1.DhdLen + idx.Len);
                        }
                    }

                    _rw.FlushBin();
                    _rw.SeekBin(0, false);

                    bool WrFlag = _rw.Write(Out.H.GetBytes());

                    // HdSize is set after the header rewrite, so the file still shows the earlier
                    // value until FhdDtFileAppend rewrites the header or the final patch in
                    // LoadD3LogFile writes offset 236.
                    Out.H.V1.HdSize = (ushort)_rw.GetWriteLength();

                    _rw.CloseWriter();
                    if (!WrFlag)
                    {
                        ErrorLevel3 |= ER3_SV_DSKFULL;
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        //---------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------
        public bool FhdDtFileAppend(uint SvTime)
        {
            // Appends one snapshot at SvTime to every cable's output. For each file, the current
            // header is first rewritten at offset 0, so it carries the counts from before this
            // snapshot; the final patch in LoadD3LogFile writes the last values.
            foreach (LogKtTable logKt in logFile.fileH.LogKtList)
                {
                    RW.FileRW fp = new RW.FileRW();

                    byte[] tm = new byte[4];

                    int ind = 0;
                    // The output is found by KtNo; if none matches, index 0 is used.
                    for (int i = 0; i < svfl.Count; i++)
                    {
                        if (svfl[i].KtNo == logKt.KtNo)
                        {
                            ind = i;
                            break;
                        }
                    }

                    if (!fp.OpenWriterBinary(svfl[ind].FName,false,false) )
                    {
                        return false;
                    }

                    fp.SeekBin(0, false);

                    fp.Write(svfl[ind].H.GetBytes());

                    if (!fp.SeekBin(0, true))
                    {
                        fp.CloseWriter();
                        return false;
                    }
                    svfl[ind].H.V1.DatNum++;
                    // The first snapshot's time becomes that output's StrtTm.
                    if (!svfl[ind].FstSTFlg)
                    {
                        svfl[ind].H.V1.StrtTm = SvTime;
                        svfl[ind].FstSTFlg = true;
                    }

                    // A snapshot starts with the tick time in little-endian order, followed by one
                    // entry per slot in UntenDatList order. Every snapshot of a file therefore has
                    // the same slot order as its index.
                    tm[3] = (byte)(SvTime >> 24);
                    tm[2] = (byte)(SvTime >> 16);
                    tm[1] = (byte)(SvTime >> 8);
                    tm[0] = (byte)(SvTime);

                    fp.Write(tm);
                    foreach (UntenDatTbl Utbl in svfl[ind].UntenDatList)
                    {
                        fp.Write(Utbl.RcDt.achvTime);
                        // A filled slot writes its stored length, header and body. An empty slot
                        // writes DatLen in the low length byte, its header and DatLen − 6 zero
                        // bytes, so its body is the same size as a filled one.
                        if (Utbl.RcFlg)
                        {
                            fp.Write(Utbl.RcDt.datSize);
                            fp.Write(Utbl.RcDt.hdr);
                            fp.Write(Utbl.RcDt.data);
                        }
                        else
                        {
                            byte[] datalen = new byte[2];
                            datalen[0] = Utbl.DatLen;
                            fp.Write(datalen);
                            fp.Write(Utbl.RcDt.hdr);
                            byte[] nothing = new byte[Utbl.DatLen - DtHdLen];
                            fp.Write(nothing);
                        }
                    }
                    fp.CloseWriter();
            }

            return true;
        }

        //
        //---------------------------------------------------------------------------
        private bool FhdTmpDtfClear(int SvMode)
        {
            // Deletes files matching const*.das in the D3Data folder, but only when SvMode is
            // FHD_SMD_CNST; in every case it returns true.
            RW.FileRW Fs = new RW.FileRW();

            String fn = "const*" + D3_DATA_EXTENSION;
            if (SvMode == FHD_SMD_CNST)
            {
                foreach (String fna in Fs.GetFiles(D3_DATA_FOLDER, fn, false, false))
                {
                    Fs.FileDelete(fna, false);
                }
            }
            return true;
        }


        //---------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------
        public static uint Get_time_t(DateTime time)
        {
            // Returns the whole seconds between the Unix epoch and time, as an unsigned value.
            // Math.Abs makes times before the epoch positive, and Convert.ToUInt32 rounds
            // fractional seconds and throws OverflowException beyond the uint range. The kind of
            // time is not examined; LoadLogDataFile passes a UTC value.
            DateTime UTime0 = new DateTime(1970, 1, 1, 0, 0, 0, 0);

            return Convert.ToUInt32(Math.Abs((time - UTime0).TotalSeconds));
        }

        //---------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------
        public static DateTime time_tToDateTime(uint time)
        {
            // The inverse of Get_time_t: 3600 gives one hour after the epoch. The result has
            // unspecified kind and is not converted to local time.
            DateTime UTime0 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // time_tの0時点時刻に指定した時間を足した時間（秒）を返す
            UTime0 = UTime0.AddSeconds((double)time);
            return UTime0;
        }

        //---------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------
        public string BytesToString(byte[] bytes)
        {
            // Decodes Shift_JIS bytes up to the first zero byte, or the whole array when there is
            // none; an array starting with zero gives an empty string.
            int zeroIndex = bytes.Length;
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == 0)
                {
                    zeroIndex = i;
                    break;
                }
            }

            return _encoding.GetString(bytes, 0, zeroIndex);
        }

        //---------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------
        public readonly System.Text.Encoding _encoding = System.Text.Encoding.GetEncoding("Shift_JIS");

        public List<AutoAdrTable> AutoAdrList = new List<AutoAdrTable>();
        /// <summary>
        /// Must be filled before LoadD3LogFile, because it is the only source used to recognise
        /// units. When it is empty, no unit gets an output entry or a data slot.
        /// </summary>
        public List<SetteiTable> SetteiList = new List<SetteiTable>();
    }
}
