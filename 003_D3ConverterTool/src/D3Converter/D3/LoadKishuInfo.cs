/*
 * Loads the table file named by each settings entry into a cache of KishuInfoTable objects keyed
 * by lower-cased file name, then answers lookups from that cache. LoadKishuTableFile clears the
 * cache and refills it, using getKishuTable to avoid loading a file twice. MmgKtblGet is the
 * public lookup, so it only finds files loaded by an earlier LoadKishuTableFile call. Each file is
 * read as bytes, passed through DecodeType3Data, turned into text with the command's encoding and
 * parsed line by line into sections, and only address and length rows from the [data] section are
 * kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using D3Converter.RW;

namespace D3Converter.D3
{
    public class LoadKishuInfo
    {
        #region 機種情報読み込み
        /// <summary>
        /// 機種情報を読み込む
        /// </summary>
        /// <returns></returns>
        public bool LoadKishuTableFile(D3Command d3cmd)
        {
            // Shared scratch value for every int.TryParse below; each use resets it before
            // parsing.
            int iData = 0;
            // The cache is emptied on every call, so entries from a previous load never survive.
            // If a file fails to open partway through, entries added before the failure stay in
            // the cache.
            KishuTable.Clear();

            // Settings entries that name the same file, in any letter case, are loaded only once,
            // because the duplicate check below compares lower-cased names against the cache.
            foreach (DataTable.SetteiTable settei in d3cmd.SetteiList)
            {
                // 重複チェック
                if (getKishuTable(settei.File) == null)
                {
                    string readdata = "";
                    // A "table" subfolder of type3Path is used when that folder exists, otherwise
                    // the file is taken directly from type3Path; only the folder's existence is
                    // checked, not the file's.
                    if (Directory.Exists(d3cmd.type3Path + "/table"))
                    {
                        readdata = d3cmd.type3Path + "/table/" + settei.File;
                    }
                    else
                    {
                        readdata = d3cmd.type3Path + "/" + settei.File;

                    }
                    FileRW srt = new FileRW();
                    if (!srt.OpenReadBinary(readdata))
                    {
                        // A file that cannot be opened aborts the whole load with false, and the
                        // remaining entries are never read.
                        return false;
                    }
                    byte[] fileData = srt.ReadBinary();
                    srt.CloseReadBinary();

                    // Lines are split only on CRLF, so a file that uses bare LF line ends reaches
                    // the parser as a single line.
                    String[] srcArray = d3cmd._encoding.GetString(srt.DecodeType3Data(fileData), 0, fileData.Length).Split(new string[] { "\r\n" }, StringSplitOptions.None);

                    // Section state starts at NON and is changed by each [report], [data], [exist]
                    // or [item header; only DATA changes what later rows do.
                    DataTable.PART part = DataTable.PART.NON;
                    DataTable.KishuInfoTable inkishu = new DataTable.KishuInfoTable();
                    inkishu.File = settei.File;
                    int dataCnt = 0;
                    foreach (string line in srcArray)
                    {
                        // Quotes are stripped here and again in FhdSplitLn, so quoted fields never
                        // keep their quote marks.
                        string unquoted = line.Replace("\"", "");
                        string[] fields = FhdSplitLn(unquoted);
                        if (fields != null)
                        {
                            // FhdSplitLn already returns null for ";" lines, so this branch is
                            // mostly reached by blank lines.
                            if (fields[0].Length == 0 || fields[0].Substring(0, 1) == ";")         //空白行 or コメント行無視
                            {
                            }
                            else if ((fields[0].Length >= "[report]".Length) && (fields[0].Substring(0, "[report]".Length) == "[report]"))
                            {
                                // Headers are matched by prefix, so a field that starts with
                                // "[report]" and has more text after it still switches the
                                // section.
                                part = DataTable.PART.REPORT;
                                dataCnt = 0;
                            }
                            else if ((fields[0].Length >= "[data]".Length) && (fields[0].Substring(0, "[data]".Length) == "[data]"))
                            {
                                part = DataTable.PART.DATA;
                                dataCnt = 0;
                            }
                            else if ((fields[0].Length >= "[exist]".Length) && (fields[0].Substring(0, "[exist]".Length) == "[exist]"))
                            {
                                part = DataTable.PART.EXIST;
                                dataCnt = 0;
                            }
                            else if ((fields[0].Length >= "[item".Length) && (fields[0].Substring(0, "[item".Length) == "[item"))
                            {
                                part = DataTable.PART.ITEM;
                                dataCnt = 0;
                                // For an item header such as "[item],O3", the second field "O3"
                                // puts 3 into iData. A second character that is not a digit leaves
                                // 0, since TryParse sets its out value to 0 on failure.
                                if ((fields.Length == 2) && (fields[1].Length >= 2))
                                {
                                    if (fields[1].Substring(0, 1) == "O")
                                    {
                                        iData = 0;

                                        int.TryParse(fields[1].Substring(1,1),out iData);
                                    }
                                    else if (fields[1].Substring(0, 1) == "I")
                                    {
                                        iData = 0;
                                        int.TryParse(fields[1].Substring(1, 1), out iData);
                                    }
                                }
                            }
                            else
                            {
                                //[data]
                                if (part == DataTable.PART.DATA)
                                {
                                    // Only rows under [data] with a length field become items, and
                                    // their address name must be 1 to 8 characters.
                                    if ((fields[0] != "") && (fields[0].Length <= 8) && (fields.Length >= 2))
                                    {
                                        DataTable.KishuInfoTable.KishuData data = new DataTable.KishuInfoTable.KishuData();
                                        data.AdrName = fields[0];
                                        iData = 0;
                                        // Example: the row "D100,4" gives AdrName "D100" and Len
                                        // 4. A length that is not a number parses to 0, and the
                                        // range check below then drops the row.
                                        int.TryParse(fields[1],out iData);
                                        data.Len = (Int16)iData;
                                        if ((data.Len > 0) && (data.Len <= D3Command.MaxDataLen)) //データが存在するなら
                                        {
                                            inkishu.Data.Add(data);
                                        }
                                    }
                                }
                                dataCnt++;
                            }
                        }
                    }
                    // The key is lower-cased so MmgKtblGet matches file names regardless of case,
                    // while inkishu.File keeps its original case.
                    KishuTable.Add(inkishu.File.ToLower(), inkishu);
                }
            }
            return true;
        }

        /// <summary>
        /// すでに読み込んだ機種情報
        /// </summary>
        public Dictionary<string, DataTable.KishuInfoTable> KishuTable = new Dictionary<string, DataTable.KishuInfoTable>();

        /// <summary>
        /// 機種テーブルの取得
        /// </summary>
        /// <param name="ktFile"></param>
        /// <returns></returns>
        private DataTable.KishuInfoTable getKishuTable(string ktFile)
        {
            //一致する機種ファイル名があれば、取得する
            foreach (DataTable.KishuInfoTable kishu in KishuTable.Values )
            {
                // Linear scan over the cached tables with a case-insensitive name match. It
                // returns null when nothing matches, which LoadKishuTableFile treats as "not yet
                // loaded".
                if (kishu.File.ToLower() == ktFile.ToLower())
                {
                    return kishu;
                }
            }
            return null;
        }
        /// <summary>
        /// 機種情報Get
        /// </summary>
        /// <param name="file"></param>
        /// <param name="kishuTbl"></param>
        /// <returns></returns>
        public bool MmgKtblGet(String file, out DataTable.KishuInfoTable kishuTbl)
        {
            // On a miss the out value is a fresh empty table rather than null, so callers must
            // check the return value to tell a miss from a loaded table that has no data rows.
            kishuTbl = new DataTable.KishuInfoTable();
            //機種ファイル名で検索
            if (KishuTable.ContainsKey(file.ToLower()))
            {
                kishuTbl = KishuTable[file.ToLower()];
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// 各行分解( ,（カンマ）で分割、半角、全角空白、'削除 )
        /// コメント行は、、ポインタだけ進める
        /// </summary>
        private string[] FhdSplitLn(string str)
        {
            string[] retbuf;
            // Example: "D100, 4" and "D100,4" give the same fields. Split always returns at least
            // one element, so retbuf[0] exists even for an empty line, which yields a single empty
            // field.
            retbuf = str.Replace(" ", "").Replace("'", "").Replace("　", "").Replace("\"", "").Replace("\t","").Split(new char[] { ',' });
            if ((retbuf[0] != "") && (retbuf[0].Substring(0, 1) == ";"))
            {          //何かがあって、コメント行なら処理メインに返さないで、
                return null;
            }
            return retbuf;
        }
    }
}
