/*
 * Loader reads resources embedded in its own assembly, finding a requested name by matching the
 * end of each manifest resource name, ignoring case. It can write every resource out to a folder,
 * return the info text stream, or open one entry of a zip archive whose entry names are read as
 * Shift-JIS. That zip comes from an embedded resource, or from the folder given to the constructor
 * when one was given. The archive and its stream stay in fields until CloseStream or the next
 * GetErrhisStream call closes them.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;

namespace edat
{
    public class Loader
    {
        // ファイルリスト
        string[] _names;
        // アセンブリ
        Assembly _assembly;
        // zipのStream
        Stream _zipStream;
        // ZipArchive
        ZipArchive _zipArchive;
        // 外部ファイル
        string _filePath;

        /// <summary>
        /// コンストラクター
        /// </summary>
        public Loader(string filePath = null)
        {
            // 外部ファイル
            _filePath = filePath;

            // アセンブリを取得
            _assembly = typeof(Loader).Assembly;

            // ファイルリスト取得
            _names = _assembly.GetManifestResourceNames();
        }

        /// <summary>
        /// バイト配列取得
        /// </summary>
        private byte[] GetResByte(string resName)
        {
            // Stream取得
            Stream st = GetObject(resName);
            // The whole resource is copied into one array sized by the stream length, which then
            // backs the in-memory stream for embedded zips.
            byte[] bytes = new byte[st.Length];
            // Streamを配列に流し込む
            st.Read(bytes, 0, bytes.Length);
            st.Close();
            return bytes;
        }

        /// <summary>
        /// Streamを返す
        /// </summary>
        private Stream GetObject(string resourceName)
        {
            // 引数からファイルパスを解決し返す
            return _assembly.GetManifestResourceStream(GetPath(resourceName));
        }

        /// <summary>
        /// ファイル部分を取得
        /// </summary>
        private string GetPath(string resname)
        {
            // Matching is by suffix, so "a.zip" also matches "edat.xa.zip" if that name comes
            // first; when nothing matches, the exception from First is replaced by a generic one.
            try
            {
                // 検索
                return _names.First(x => x.EndsWith(resname, System.StringComparison.CurrentCultureIgnoreCase));
            }
            catch
            {
                // エラー処理
                throw new System.Exception("res none.");
            }
        }

        /// <summary>
        /// 全てのファイルを書き出す処理
        /// </summary>
        public void WriteResourceFiles(string directory)
        {
            //出力先フォルダが存在しない場合は作る
            if (!Directory.Exists(directory))
            {
                // Each resource name then loses the module file name without extension plus a dot,
                // so with edat.dll the resource edat.info.txt is written as info.txt here.
                Directory.CreateDirectory(directory);
            }

            //プログラム名を取得する
            string progName = Path.GetFileNameWithoutExtension(_assembly.ManifestModule.Name) + ".";

            //「プログラム名＋ファイル名」の形になっているリソース名からプログラム名を除き、
            //指定したパスと組み合わせてファイルに書き込む
            foreach (string name in _names)
            {
                //ファイル名を取得する
                string fileName = name.Substring(progName.Length);
                //指定した出力先と組み合わせる
                string path = Path.Combine(directory, fileName);
                //書き込む
                WriteResToFile(_assembly, name, path);
            }
        }

        /// <summary>
        /// 情報テキスト取得
        /// </summary>
        public Stream GetInfoTextStream()
        {
            // Any resource whose name ends with this text, ignoring case, is returned.
            return GetObject("ehis_res_info.txt");
        }

        /// <summary>
        /// ストリーム取得
        /// </summary>
        public Stream GetErrhisStream(string calName, string fileName)
        {
            // 開いているストリーム等は閉じる
            CloseStream();

            // zip取得
            if (null == _filePath)
            {
                // With no folder given, the zip named calName plus ".zip" is taken from the
                // embedded resources.
                _zipStream = new MemoryStream(GetResByte(calName + ".zip"));
            }
            else
            {
                // The path is folder + "/" + calName + ".zip", so "data" and "c1" give
                // "data/c1.zip".
                _zipStream = new FileStream(_filePath + "/" + calName + ".zip", FileMode.Open, FileAccess.Read);
            }

            // entryを開く
            _zipArchive = new ZipArchive(_zipStream, ZipArchiveMode.Read, false, Encoding.GetEncoding("Shift-JIS"));
            // GetEntry returns null for an unknown entry name, so Open then throws a
            // NullReferenceException.
            return _zipArchive.GetEntry(fileName).Open();
        }

        /// <summary>
        /// オープンしていたストリーム等を閉じる
        /// </summary>
        public void CloseStream()
        {
            // NULLで無ければ閉じてNULL
            _zipArchive?.Dispose();
            // Setting the fields to null lets CloseStream run again without disposing the same
            // objects twice.
            _zipArchive = null;
            _zipStream?.Close();
            _zipStream = null;
        }

        /// <summary>
        /// 埋め込みリソースのファイルを指定したパスで書き出す
        /// </summary>
        private void WriteResToFile(Assembly asm, string resname, string path)
        {
            //リソースから取り出す
            Stream resSrc = asm.GetManifestResourceStream(resname);
            try
            {
                //ファイルに書き込む
                using (FileStream f = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    // Errors while creating or writing the file are swallowed, so one failing
                    // resource does not stop the loop in WriteResourceFiles.
                    byte[] bs = new byte[resSrc.Length];
                    resSrc.Read(bs, 0, bs.Length);
                    f.Write(bs, 0, bs.Length);
                }
            }
            catch
            {
                //エラーは無視する
            }
            // The resource stream is closed after the try, whether the write succeeded or not.
            resSrc.Close();
        }

    }
}
