/*
 * Wraps file access for a converter: each instance holds one read stream and one binary write
 * stream, and path helpers build locations under two storage roots shared by all instances.
 * Reading runs OpenReadBinary, then one or more ReadBinary calls, then CloseReadBinary. Writing
 * runs OpenWriterBinary, then Write, with optional SeekBin and FlushBin, then CloseWriter. Most
 * operations catch exceptions and report failure as false or null instead of throwing.
 * DecodeType3Data is a separate byte transform that does not use the streams.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace D3Converter.RW
{
    public class FileRW
    {
        /// <summary>
        /// Static roots shared by every instance; callers must assign them before GetFilePath,
        /// GetFiles or FileDelete build paths from them.
        /// </summary>
        public static string InternalStargePath;
        public static string ExternalStargePath;

        StreamWriter _writer = null;
        /// <summary>
        /// Read stream used by OpenReadBinary, ReadBinary, GetPosition and CloseReadBinary.
        /// </summary>
        FileStream _fs = null;
        /// <summary>
        /// Binary write stream; the Write, FlushBin and SeekBin methods return false while it is
        /// null.
        /// </summary>
        FileStream _writerBin = null;
        string _filename;
        string _filenameBin;

        public bool OpenReadBinary(string path)
        {
            try
            {
                _fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }
        public bool OpenReadBinary(string path, ref long length)
        {
            try
            {
                _fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                // Gives the caller the total size, so it can read in chunks and compare
                // GetPosition against this value to find the end.
                length = _fs.Length; 
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }
        public long GetPosition()
        {
            // Advances after each ReadBinary call, so chunked reads continue where the previous
            // one stopped.
            return _fs.Position;
        }

        public string GetExternalStragePath()
        {
            return ExternalStargePath;
        }
        public string GetInternalStragePath()
        {
            return InternalStargePath;
        }
        public string GetFilePath(string fileName, bool isSd = false)
        {
            string path;

            if (isSd == true)
            { // SDカードへのパスを返す
                // Failure to create the subfolder is ignored, so the returned path may point into
                // a folder that does not exist.
                path = ExternalStargePath + "/nextchecker";
                if (Directory.Exists(path) == false)
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch (Exception e) { }
                }
            }
            else
            {
                path = InternalStargePath;
            }
            // For example, with an external root of "/sd", GetFilePath("a.bin", true) gives
            // "/sd/nextchecker/a.bin".
            path = path + "/" + fileName;
            return path;
        }
        public byte[] ReadBinary()
        {
            byte[] buf = null;

            try
            {
                // Sizes the buffer to the whole file, so a fresh stream is read in one call.
                buf = new byte[_fs.Length];
                _fs.Read(buf, 0, buf.Length);
            }
            catch (Exception ex)
            {
                return null;
            }
            return buf;
        }
        public byte[] ReadBinary(int length)
        {
            byte[] buf = null;

            try
            {
                // A negative length throws OverflowException here, and the method returns null.
                buf = new byte[length];
                _fs.Read(buf, 0, buf.Length);
            }
            catch (Exception ex)
            {
                return null;
            }
            return buf;
        }
        public void CloseReadBinary()
        {
            if (_fs != null)
            {
                _fs.Close();
                _fs = null;
            }
        }

        public bool OpenWriterBinary(string fileName, bool isSd = false, bool isCreate = true)
        {
            // The name is used as given, without going through GetFilePath.
            string path = fileName;

            try
            {
                FileMode mode = FileMode.OpenOrCreate;
                if (isCreate)
                {
                    // Create truncates an existing file; OpenOrCreate keeps its content, and
                    // writes at position 0 overwrite it in place.
                    mode = FileMode.Create;
                }
                _writerBin = new FileStream(path, mode, System.IO.FileAccess.Write);
            }
            catch (Exception ex)
            {
                _writerBin = null;
                return false;
            }
            this._filenameBin = path;
            return true;
        }
        public UInt16 GetWriteLength()
        {
            return (UInt16)_writerBin.Length;
        }
        public bool Write(byte[] data)
        {
            if (_writerBin == null)
            {
                return false;
            }

            try
            {
                _writerBin.Write(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }
        public bool FlushBin()
        {
            if (_writerBin == null)
            {
                return false;
            }

            try
            {
                _writerBin.Flush();
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }
        public bool SeekBin(long offset, bool isEnd = false)
        {
            if (this._writerBin == null)
            {
                return false;
            }

            try
            {
                SeekOrigin origin = SeekOrigin.Begin;
                if (isEnd)
                {
                    origin = SeekOrigin.End;
                }
                // With isEnd, the offset counts from the end, so SeekBin(0, true) moves to the end
                // and the next Write appends.
                this._writerBin.Seek(offset, origin);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        public void CloseWriter()
        {
            // Names are collected before closing, because closing sets the stream fields to null.
            List<string> files = new List<string>();
            if (this._writer != null)
            {
                files.Add(this._filename);
            }
            if (this._writerBin != null)
            {
                files.Add(this._filenameBin);
            }

            if (this._writer != null)
            {
                this._writer.Close();
                this._writer = null;
            }

            if (this._writerBin != null)
            {
                this._writerBin.Close();
                this._writerBin = null;
            }

            if (files.Count > 0)
            {
                string[] path = new string[files.Count];
                for (int i = 0; i < files.Count; i++)
                {
                    path[i] = files[i];
                }

                // Passes the paths of the streams that were open, text writer first, then binary.
                this.FileScan(path);
            }
        }
        void FileScan(string[] paths)
        {
        }

        /// <summary>
        /// ディレクトリからファイルリストを取得
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="searchPattern"></param>
        /// <param name="isSd"></param>
        /// <param name="isFullpath">フルパス指定の場合はtrue</param>
        /// <returns>ファイルリスト</returns>
        public string[] GetFiles(string filename, string searchPattern, bool isSd = false, bool isFullpath = false)
        {
            var path = filename;
            if (isFullpath == false)
            {
                // Without a full path, filename names a directory under the chosen root. A missing
                // directory makes Directory.GetFiles throw, and this method does not catch it.
                path = this.GetFilePath(filename, isSd);
            }
            return Directory.GetFiles(path, searchPattern);
        }

        /// <summary>
        /// ファイル削除
        /// </summary>
        /// <param name="name"></param>
        /// <param name="isSd"></param>
        /// <returns></returns>
        public bool FileDelete(string name, bool isSd = false)
        {
            try
            {
                // File.Delete does not throw for a missing file, so deleting a file that is not
                // there still returns true.
                File.Delete(this.GetFilePath(name, isSd));
                }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        public bool Write(string msg)
        {
            if (this._writer == null)
            {
                return false;
            }

            try
            {
                this._writer.Write(msg);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        public byte[] DecodeType3Data(byte[] data)
        {
            byte[] decodedData = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                // Swaps the two nibbles of each byte, then inverts every bit. For example, 0x12
                // becomes 0x21 and then 0xDE.
                byte tmp = (byte)(((data[i] >> 4) & 0x0F) + ((data[i] << 4) & 0xF0));
                decodedData[i] = (byte)~tmp;
            }

            return decodedData;
        }
    }
}
