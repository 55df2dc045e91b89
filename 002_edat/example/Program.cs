/*
 * Shows edat.Loader in use. It prints the info text and reads d3/e01.txt from the embedded zip. It
 * then writes every resource into the folder given as args[0] and reads the same entry again
 * through a Loader built on that folder.
 */
using System;
using System.IO;
using edat;

namespace EdatExample
{
    /// <summary>
    /// edat.Loader の呼び出し例: 情報テキスト、埋め込み zip のエントリ、全リソースの書き出し、
    /// 書き出したフォルダからの同じエントリの読み込み
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            Loader loader = new Loader();
            Console.WriteLine(new StreamReader(loader.GetInfoTextStream()).ReadToEnd());
            Console.WriteLine("embedded d3.zip/e01.txt: " + ReadEntry(loader));

            // Without an argument, indexing args[0] here throws, after the first two lines have
            // already printed.
            loader.WriteResourceFiles(args[0]);
            Console.WriteLine("written to " + args[0] + ": " + string.Join(", ", Directory.GetFiles(args[0])));
            Console.WriteLine("folder d3.zip/e01.txt: " + ReadEntry(new Loader(args[0])));
        }

        static string ReadEntry(Loader loader)
        {
            string text = new StreamReader(loader.GetErrhisStream("d3", "e01.txt")).ReadToEnd();
            loader.CloseStream();
            return text;
        }
    }
}
