/*
 * Parses the type3.set settings file into a list of SetteiTable entries. Each entry holds a
 * command type, a name, a table file name, and bit and hex codes decoded from a pattern field.
 * LoadType3SetteiTableFile reads and decodes the file, splits it into lines, and passes each line
 * whose first field starts with "D" to DecodeD3Line. DecodeD3Line picks the command from the first
 * field and walks the pattern field with one position, ptr. bin2int and FhdHex2Int advance ptr and
 * IsSeparator checks it between them, so the parse steps must run in the order shown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using D3Converter.RW;

namespace D3Converter.D3
{
    public class LoadType3
    {
        #region 設定ファイル読み込み
        /// <summary>
        /// type3.setを読み込む
        /// </summary>
        /// <returns></returns>
        public bool LoadType3SetteiTableFile(List<DataTable.SetteiTable> settList, String type3_path)
        {
            // The file name is fixed; only the folder comes from the caller.
            string readdata = type3_path  + "/type3.set";

            FileRW srt = new FileRW();
            // A fresh D3Command is created only to reach its _encoding, which turns the decoded
            // bytes into text.
            D3Command d3cmd = new D3Command();
            if (!srt.OpenReadBinary(readdata))
            {
                // On open failure settList is left as it was, since the Clear below has not run
                // yet.
                return false;
            }
            
            byte[] fileData = srt.ReadBinary();
            srt.CloseReadBinary();

            String[] srcArray = d3cmd._encoding.GetString(srt.DecodeType3Data(fileData), 0, fileData.Length).Split(new string[] { "\r\n" }, StringSplitOptions.None);
            // The caller's list is cleared only after the file has been read, and is then refilled
            // in file order.
            settList.Clear();

            foreach (string line in srcArray)
            {
                string[] fields = FhdSplitLn(line);
                if (fields != null)
                {
                    string judge = fields[0];
                    // VER, MODE and PASSWORD lines produce no entry. Lines whose first field
                    // neither matches these nor starts with "D" are ignored as well.
                    if (judge == "VER")
                    {
                        continue;
                    }
                    else if (judge == "MODE")
                    {
                        continue;
                    }
                    else if (judge == "PASSWORD")
                    {
                        continue;
                    }
                    else if ((fields[0].Length >= 1) && (fields[0].Substring(0, 1) == "D"))
                    {
                        // The result of DecodeD3Line is not checked. A rejected line is left out
                        // while the rest of the file still loads, and the method still returns
                        // true.
                        DecodeD3Line(fields,settList);
                    }
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// 各行分解( ,（カンマ）で分割、半角、全角空白、'削除 )
        /// コメント行は、、ポインタだけ進める
        /// </summary>
        private string[] FhdSplitLn(string str)
        {
            string[] retbuf;
            // Spaces, tabs and quote marks are dropped before splitting on commas, so a pattern
            // field written with spaces inside it is read as if they were not there.
            retbuf = str.Replace(" ", "").Replace("'", "").Replace("　", "").Replace("\"", "").Replace("\t","").Split(new char[] { ',' });
            if ((retbuf[0] != "") && (retbuf[0].Substring(0, 1) == ";"))
            {          //何かがあって、コメント行なら処理メインに返さないで、
                return null;
            }
            return retbuf;
        }

        /// <summary>
        /// setlstにデコードした1行をコードで覚えている領域に格納する
        /// </summary>
        private bool DecodeD3Line(string[] tmpbuf, List<DataTable.SetteiTable> setteilst)
        {
            // ptr is the read position inside the pattern field tmpbuf[3]. data and mask receive
            // each bin2int result before it is copied into the entry.
            int ptr = 0;
            ushort data = 0;
            ushort mask = 0;

            DataTable.SetteiTable setei = new DataTable.SetteiTable();
            // A line with fewer than four fields, or a name or file that is too long, rejects
            // the whole line, and nothing is added.
            if (tmpbuf.Length < 4)
            {
                return false;
            }
            // The length limits are exclusive: a name whose length equals D3Command.KishuNameLen
            // is rejected, and the same holds for the file name against FileNameLen.
            if (tmpbuf[1].Length >= D3Command.KishuNameLen)
            {
                return false;
            }
            setei.Name = tmpbuf[1];

            if (tmpbuf[2].Length >= D3Command.FileNameLen)
            {
                return false;
            }

            setei.File = tmpbuf[2];

            // Every command first reads a bit pattern starting at position 0 of the pattern field;
            // the commands differ only in what follows it.
            switch (tmpbuf[0])
            {
                // DO, DI and DIZ read only a 16-character key pattern into Kcd and Kmsk, and zero
                // every other code.
                case "DO":  //KEY_OP
                    setei.Type = DataTable.SetteiTable.TYPE.FHD_D3_DO;
                    setei.Scd = 0x00;
                    setei.Smsk = 0x00;
                    ptr = 0;/* 読み出し位置設定 */
                    // The key pattern must be exactly 16 characters. bin2int consumes 16
                    // positions, and any character other than '0' or '1', a "/" included, counts
                    // as a don't-care bit rather than stopping it.
                    bin2int(tmpbuf[3], ref ptr, 16, ref data, ref mask);
                    setei.Kcd = data;
                    setei.Kmsk = mask;
                    setei.Ofs = 0x00;
                    setei.Opc = 0x00;
                    setei.Hcd = 0x00;
                    setei.Hmsk = 0x00;
                    break;

                // DOK, DOU, DOE, DONP and DONC share the layout key/op[ofs]/head: a 16-character
                // key pattern, "/", a hex Opc, "[", a hex Ofs, "]", "/", and an 8-character head
                // pattern. Example: "1111000011110000/2A[10]/0101XXXX" gives Kcd 0xF0F0, Kmsk
                // 0xFFFF, Opc 0x2A, Ofs 0x10, Hcd 0x50 and Hmsk 0xF0.
                case "DOK": //KEY/OP/KEY
                    setei.Type = DataTable.SetteiTable.TYPE.FHD_D3_DOK;
                    setei.Scd = 0x00;
                    setei.Smsk = 0x00;
                    ptr = 0;/* 読み出し位置設定 */
                    bin2int(tmpbuf[3], ref ptr, 16, ref data, ref mask);
                    setei.Kcd = data;
                    setei.Kmsk = mask;

                    // Each separator is checked where the previous parse stopped; a missing one,
                    // or the end of the pattern there, rejects the line.
                    if (!IsSeparator(tmpbuf[3], ptr, "/"))
                    {
                        return false;
                    }
                    ptr++;
                    // FhdHex2Int leaves ptr on the first character that is not a hex digit, which
                    // is why the "[" check follows directly. The byte cast keeps only the low 8
                    // bits, so "1FF" stores 0xFF.
                    setei.Opc = (byte)FhdHex2Int(tmpbuf[3], ref ptr);
                    if (!IsSeparator(tmpbuf[3], ptr, "["))
                    {
                        return false;
                    }
                    ptr++;
                    setei.Ofs = (byte)FhdHex2Int(tmpbuf[3], ref ptr);
                    if (!IsSeparator(tmpbuf[3], ptr, "]"))
                    {
                        return false;
                    }
                    ptr++;
                    if (!IsSeparator(tmpbuf[3], ptr, "/"))
                    {
                        return false;
                    }
                    ptr++;
                    // The head pattern is read with length 8, so its data and mask fit the byte
                    // fields Hcd and Hmsk without losing bits.
                    bin2int(tmpbuf[3], ref ptr, 8, ref data, ref mask);
                    setei.Hcd = (byte)data;
                    setei.Hmsk = (byte)mask;
                    break;

                case "DOU": //KEY/OP/KEY 何度でもリトライ
                    // Parsed exactly as DOK; only the stored Type differs.
                    setei.Type = DataTable.SetteiTable.TYPE.FHD_D3_DOU;
                    setei.Scd = 0x00;
                    setei.Smsk = 0x00;
                    ptr = 0;/* 読み出し位置設定 */
                    bin2int(tmpbuf[3], ref ptr, 16, ref data, ref mask);
                    setei.Kcd = data;
                    setei.Kmsk = mask;

                    if (!IsSeparator(tmpbuf[3], ptr, "/")) // KEY/OP/KEY 何度でもリトライ
                    {
                        return false;
                    }
                    ptr++;
                    setei.Opc = (byte)FhdHex2Int(tmpbuf[3], ref ptr);
                    if (!IsSeparator(tmpbuf[3], ptr, "["))
                    {
                        return false;
                    }
                    ptr++;
                    setei.Ofs = (byte)FhdHex2Int(tmpbuf[3], ref ptr);
                    if (!IsSeparator(tmpbuf[3], ptr, "]"))
                    {
                        return false;
                    }
                    ptr++;
                    if (!IsSeparator(tmpbuf[3], ptr, "/"))
                    {
                        return false;
                    }
                    ptr++;
                    bin2int(tmpbuf[3], ref ptr, 8, ref data, ref mask);
                    setei.Hcd = (byte)data;
                    setei.Hmsk = (byte)mask;
                    break;

                case "DOE": //KEY/OP/KEY 正常終了でスキップ    KEY/OP/ の後エラー時ジャンプ
                    // Parsed exactly as DOK; only the stored Type differs.
                    setei.Type = DataTable.SetteiTable.TYPE.FHD_D3_DOE;
                    setei.Scd = 0x00;
                    setei.Smsk = 0x00;
                    ptr = 0;/* 読み出し位置設定 */
                    bin2int(tmpbuf[3], ref ptr, 16, ref data, ref mask);
                    setei.Kcd = data;
                    setei.Kmsk = mask;

                    if (!IsSeparator(tmpbuf[3], ptr, "/"))
                    {
                        return false;
                    }
                    ptr++;
                    setei.Opc = (byte)FhdHex2Int(tmpbuf[3], ref ptr);
                    if (!IsSeparator(tmpbuf[3], ptr, "["))
                    {
                        return false;
                    }
                    ptr++;
                    setei.Ofs = (byte)FhdHex2Int(tmpbuf[3], ref ptr);
                    if (!IsSeparator(tmpbuf[3], ptr, "]"))
                    {
                        return false;
                    }
                    ptr++;
                    if (!IsSeparator(tmpbuf[3], ptr, "/"))
                    {
                        return false;
                    }
                    ptr++;
                    bin2int(tmpbuf[3], ref ptr, 8, ref data, ref mask);
                    setei.Hcd = (byte)data;
                    setei.Hmsk = (byte)mask;
                    break;

                case "DONP": //KEY/OP/KEY
                    // Parsed exactly as DOK; only the stored Type differs.
                    setei.Type = DataTable.SetteiTable.TYPE.FHD_D3_DONP;
                    setei.Scd = 0x00;
                    setei.Smsk = 0x00;
                    ptr = 0;/* 読み出し位置設定 */
                    bin2int(tmpbuf[3], ref ptr, 16, ref data, ref mask);
                    setei.Kcd = data;
                    setei.Kmsk = mask;
                    if (!IsSeparator(tmpbuf[3], ptr, "/"))
                    {
                        return false;
                    }
                    ptr++;
                    setei.Opc = (byte)FhdHex2Int(tmpbuf[3], ref ptr);
                    if (!IsSeparator(tmpbuf[3], ptr, "["))
                    {
                        return false;
                    }
                    ptr++;
                    setei.Ofs = (byte)FhdHex2Int(tmpbuf[3], ref ptr);
                    if (!IsSeparator(tmpbuf[3], ptr, "]"))
                    {
                        return false;
                    }
                    ptr++;
                    if (!IsSeparator(tmpbuf[3], ptr, "/"))
                    {
                        return false;
                    }
                    ptr++;
                    bin2int(tmpbuf[3], ref ptr, 8, ref data, ref mask);
                    setei.Hcd = (byte)data;
                    setei.Hmsk = (byte)mask;
                    break;

                case "DONC": //KEY/OP/KEY
                    // Parsed exactly as DOK; only the stored Type differs.
                    setei.Type = DataTable.SetteiTable.TYPE.FHD_D3_DONC;
                    setei.Scd = 0x00;
                    setei.Smsk = 0x00;
                    ptr = 0;/* 読み出し位置設定 */
                    bin2int(tmpbuf[3], ref ptr, 16, ref data, ref mask);
                    setei.Kcd = data;
                    setei.Kmsk = mask;
                    if (!IsSeparator(tmpbuf[3], ptr, "/"))
                    {
                        return false;
                    }
                    ptr++;
                    setei.Opc = (byte)FhdHex2Int(tmpbuf[3], ref ptr);
                    if (!IsSeparator(tmpbuf[3], ptr, "["))
                    {
                        return false;
                    }
                    ptr++;
                    setei.Ofs = (byte)FhdHex2Int(tmpbuf[3], ref ptr);
                    if (!IsSeparator(tmpbuf[3], ptr, "]"))
                    {
                        return false;
                    }
                    ptr++;
                    if (!IsSeparator(tmpbuf[3], ptr, "/"))
                    {
                        return false;
                    }
                    ptr++;
                    bin2int(tmpbuf[3], ref ptr, 8, ref data, ref mask);
                    setei.Hcd = (byte)data;
                    setei.Hmsk = (byte)mask;
                    break;

                case "DI": //MY_EX_INP_K KEY
                    // Parsed exactly as DO; only the stored Type differs.
                    setei.Type = DataTable.SetteiTable.TYPE.FHD_D3_DI;
                    setei.Scd = 0x00;
                    setei.Smsk = 0x00;
                    ptr = 0;/* 読み出し位置設定 */

                    bin2int(tmpbuf[3], ref ptr, 16, ref data, ref mask);
                    setei.Kcd = data;
                    setei.Kmsk = mask;
                    setei.Ofs = 0x00;
                    setei.Opc = 0x00;
                    setei.Hcd = 0x00;
                    setei.Hmsk = 0x00;
                    break;

                case "DIZ": //MY_EX_INP_K KEY
                    // Parsed exactly as DO; only the stored Type differs.
                    setei.Type = DataTable.SetteiTable.TYPE.FHD_D3_DIZ;
                    setei.Scd = 0x00;
                    setei.Smsk = 0x00;
                    ptr = 0;/* 読み出し位置設定 */

                    bin2int(tmpbuf[3], ref ptr, 16, ref data, ref mask);
                    setei.Kcd = data;
                    setei.Kmsk = mask;
                    setei.Ofs = 0x00;
                    setei.Opc = 0x00;
                    setei.Hcd = 0x00;
                    setei.Hmsk = 0x00;
                    break;

                // DC reverses the order: an 8-character pattern into Scd and Smsk first, then "/",
                // then a 16-character key pattern into Kcd and Kmsk. Example:
                // "1XXXXXX0/0000000000000001" gives Scd 0x80, Smsk 0x81, Kcd 0x0001 and Kmsk
                // 0xFFFF.
                case "DC": //COD
                    setei.Type = DataTable.SetteiTable.TYPE.FHD_D3_DC;
                    ptr = 0;/* 読み出し位置設定 */
                    bin2int(tmpbuf[3], ref ptr, 8, ref data, ref mask);
                    setei.Scd = (byte)data;
                    setei.Smsk = (byte)mask;
                    if (!IsSeparator(tmpbuf[3], ptr, "/"))
                    {
                        return false;
                    }
                    ptr++;
                    bin2int(tmpbuf[3], ref ptr, 16, ref data, ref mask);
                    setei.Kcd = data;
                    setei.Kmsk = mask;
                    setei.Ofs = 0x00;
                    setei.Opc = 0x00;
                    setei.Hcd = 0x00;
                    setei.Hmsk = 0x00;
                    break;

                // A command that starts with "D" but matches no case still reaches the Add below.
                // It adds an entry with Name and File set and every code left as the new
                // SetteiTable holds it.
                default:
                    break;
            }

            // Entries are added only here, after every separator check for the command has passed;
            // any earlier return false drops the whole line.
            setteilst.Add(setei);

            return true;
        }

        /// <summary>
        /// パターンのptr位置が区切り文字separatorか(パターンの終わりならfalse)
        /// </summary>
        private bool IsSeparator(string str, int ptr, string separator)
        {
            // The bounds check comes first, so a pattern that ends early makes the check fail
            // instead of throwing.
            return (ptr < str.Length) && (str.Substring(ptr, 1) == separator);
        }

        /// <summary>
        /// 文字列バイナリをunsigned short型の数値に変換
        /// </summary>
        private int bin2int(string str, ref int ptr, int len, ref ushort data, ref ushort mask)
        {
            // Builds data and mask most significant bit first, one bit per character. '1' sets
            // both bits, '0' sets only the mask bit, and any other character leaves both at 0 as a
            // don't-care. Example: "10X1" with len 4 gives data 0b1001 (9) and mask 0b1101 (13).
            data = 0;
            mask = 0;

            int i = ptr;
            // Reading stops after len characters or at the end of the string. A pattern shorter
            // than len leaves its bits at the low end of data and mask, so "101" with len 16 gives
            // data 5.
            for (i = ptr; i < ptr + len; i++)
            {
                if (str.Length <= i)
                {
                    break;
                }
                if (str.Substring(i, 1) == "")
                {
                    return 0;
                }
                data = (ushort)(data << 1);
                mask = (ushort)(mask << 1);
                if (str.Substring(i, 1) == "0")
                {
                    mask = (ushort)(mask | 0x01);
                }
                else if (str.Substring(i, 1) == "1")
                {
                    data = (ushort)(data | 0x01);
                    mask = (ushort)(mask | 0x01);
                }
            }
            // ptr is left just past the last character read, so the caller's next IsSeparator
            // check looks at the character that follows the pattern.
            ptr = i;

            return 1;

        }

        /// <summary>
        /// 16進数配列の文字を数値に変換する
        /// </summary>
        private int FhdHex2Int(string str, ref int ptr)
        {
            // Reads uppercase hex digits from ptr and stops at the end of the string, at the first
            // other character or at index 64, leaving ptr there. Example: "2A[10]" read from ptr 0
            // returns 42 and leaves ptr at 2 on '['. Lowercase letters stop the read, and a
            // position with no digits returns 0 with ptr unchanged.
            int i = ptr;
            int data = 0;

            for (i = ptr; i < 64; i++)
            {
                if (str.Length <= i)
                {
                    break;
                }

                if (str.Substring(i, 1) == "0")
                {
                    // Each digit shifts the running total left by four bits and then adds the
                    // digit's value.
                    data = data << 4;
                }
                else if (str.Substring(i, 1) == "1")
                {
                    data = data << 4; data = data + 1;
                }
                else if (str.Substring(i, 1) == "2")
                {
                    data = data << 4; data = data + 2;
                }
                else if (str.Substring(i, 1) == "3")
                {
                    data = data << 4; data = data + 3;
                }
                else if (str.Substring(i, 1) == "4")
                {
                    data = data << 4; data = data + 4;
                }
                else if (str.Substring(i, 1) == "5")
                {
                    data = data << 4; data = data + 5;
                }
                else if (str.Substring(i, 1) == "6")
                {
                    data = data << 4; data = data + 6;
                }
                else if (str.Substring(i, 1) == "7")
                {
                    data = data << 4; data = data + 7;
                }
                else if (str.Substring(i, 1) == "8")
                {
                    data = data << 4; data = data + 8;
                }
                else if (str.Substring(i, 1) == "9")
                {
                    data = data << 4; data = data + 9;
                }
                else if (str.Substring(i, 1) == "A")
                {
                    data = data << 4; data = data + 10;
                }
                else if (str.Substring(i, 1) == "B")
                {
                    data = data << 4; data = data + 11;
                }
                else if (str.Substring(i, 1) == "C")
                {
                    data = data << 4; data = data + 12;
                }
                else if (str.Substring(i, 1) == "D")
                {
                    data = data << 4; data = data + 13;
                }
                else if (str.Substring(i, 1) == "E")
                {
                    data = data << 4; data = data + 14;
                }
                else if (str.Substring(i, 1) == "F")
                {
                    data = data << 4; data = data + 15;
                }
                else
                {
                    break;
                }
            }
            ptr = i;

            return data;
        }

    }
}
