/*
 * Converts a set of binary log files into .das output, either from the form's own buttons or
 * through Convert, which runs the same steps without user clicks. Both paths share one D3Command:
 * the input directory, header file name, data file list, output prefix and interval go into its
 * _usrInpt fields, and the type3.set folder goes into type3Path. The two tables are then loaded
 * before LoadD3LogFile runs. The order is fixed: check paths and overwrite, load the terminal type
 * table, load the model table, collect the data files, then convert. Settings carry the last
 * input, output, interval and type3.set folder between runs.
 */
using D3Converter.D3;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Threading;
using D3ConverterTool.Properties;

namespace D3ConverterTool
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Selects which existence check check_filenm makes: a required type3.set file, or earlier
        /// output files that would be overwritten.
        /// </summary>
        public enum SETTYPE
        {
            TYPE3SET = 0,       //type3.setファイルチェック
            OPFILESET = 1,      //出力ファイルチェック
        }

        /// <summary>
        /// Every conversion calls the load methods again on these same instances before
        /// LoadD3LogFile runs.
        /// </summary>
        LoadType3 _d3Type = new LoadType3();         //端末種別情報
        LoadKishuInfo _kishuTbl = new LoadKishuInfo();    //機種データ情報
        D3Command _cmd = new D3Command();
        /// <summary>
        /// One progress dialog is reused for every button conversion, so its state carries over
        /// from one run to the next.
        /// </summary>
        ProgressForm prgForm = new ProgressForm();
        /// <summary>
        /// 出力フォルダを指定する
        /// </summary>
        /// <param name="folderPath"></param>
        public void SetOutputFolder(string folderPath)
        {
            // Keeps the command and the text box in step; when output files are checked, the last
            // segment of this path is used as a file name prefix, not as a folder.
            _cmd._usrInpt.outPath = folderPath;
            textBox_output.Text = folderPath;
        }

        /// <summary>
        /// 入力ファイルパスを指定する
        /// </summary>
        /// <param name="filePath"></param>
        public void SetInputFilePath(string filePath)
        {
            textBox_input.Text = filePath;
            // The header path is split so that the directory is searched for data files and the
            // file name becomes the search pattern.
            _cmd._usrInpt.inPath = Path.GetDirectoryName(filePath);
            _cmd._usrInpt.inHFName = Path.GetFileName(filePath);
        }

        /// <summary>
        /// type3.setが保存されているパスを指定
        /// </summary>
        /// <param name="filePath"></param>
        public void SetType3setPath(string filePath)
        {
            _cmd.type3Path = filePath;
        }

        //FormをTaskにして各種処理
        public Task<bool> Convert(string inPath, string outPath, string type3Path, int interval, string culture, Action<int> progressMax, Action<int> progress, Func<bool> cancelFunc)
        {
            // Runs the same checks and conversion as the convert button without touching the text
            // boxes or the progress dialog. progressMax receives the bar maximum, and progress and
            // cancelFunc go straight to LoadD3LogFile. Everything after these assignments runs in
            // a thread pool task, whose result is true only after the success message.
            SetCulture(culture);

            // エラーチェック
            _cmd.type3Path = type3Path;
            _cmd._usrInpt.outPath = outPath;
            _cmd._usrInpt.interval = interval;

            var hAppWind = this.Handle.ToInt32();
            return Task.Run(async () =>
            {
                // インプットフォーマットチェック
                //===拡張子check===//
                if ((Path.GetExtension(inPath) ?? "").ToLower() != ".bin")
                {
                    // Any path whose extension is not .bin, ignoring case, fails here; a null
                    // extension is compared as an empty string.
                    ShowErrorMessage(Properties.Resources.Msg5);
                    return false;
                }
                if (string.IsNullOrEmpty(inPath) || !File.Exists(inPath))
                {
                    ShowErrorMessage(Properties.Resources.Msg2);
                    return false;
                }
                if (string.IsNullOrEmpty(outPath))
                {
                    ShowErrorMessage(Properties.Resources.Msg3);
                    return false;
                }

                //===出力ファイル名・重複チェック===// 
                string outPattern = Path.GetFileName(_cmd._usrInpt.outPath) + "*.das";
                // With an output path of C:\out\result the pattern is result*.das in C:\out, so
                // any earlier output with that prefix asks before being overwritten; a No answer
                // ends the run with false and no message.
                string outFolder = Path.GetDirectoryName(_cmd._usrInpt.outPath);
                if (!check_filenm(outFolder, outPattern, SETTYPE.OPFILESET))
                {
                    return false;
                }

                //　①登録済み端末種別設定情報を取得する
                if (!_d3Type.LoadType3SetteiTableFile(_cmd.SetteiList, _cmd.type3Path))
                {
                    ShowErrorMessage(Properties.Resources.Msg7);
                    return false;
                }

                //　②機種情報ファイルを取得する
                if (!_kishuTbl.LoadKishuTableFile(_cmd))
                {
                    ShowErrorMessage(Properties.Resources.Msg8);
                    return false;
                }

                // inputデータをセットしとく
                _cmd._usrInpt.inPath = Path.GetDirectoryName(inPath);
                _cmd._usrInpt.inHFName = Path.GetFileName(inPath);

                //===GPSファイルの展開===//
                // 対象ファイル特定
                string logPattern = _cmd._usrInpt.inHFName.Replace("_H", "_*");
                // Every "_H" in the header name becomes "_*", so a header log_H.bin gives the
                // pattern log_*.bin, which matches the header itself and each log_<suffix>.bin
                // beside it.
                string[] logFileNames = null;
                if (Directory.Exists(_cmd._usrInpt.inPath))
                {
                    logFileNames = Directory.GetFileSystemEntries(_cmd._usrInpt.inPath, logPattern);
                }
                else
                {
                    ShowErrorMessage(Properties.Resources.Msg5);
                    return false;
                }
                // A single match can only be the header, so at least one data file is required.
                if (logFileNames.Count() < 2)
                {
                    ShowErrorMessage(Properties.Resources.Msg5);
                    return false;
                }

                int j = 0;
                // The array is sized on the rule that exactly one match is the header. Every other
                // match is a data file. The listing order is not guaranteed, so the data files are
                // then put in name order, which is date order for *_yyyyMMdd names.
                _cmd._usrInpt.inDFName = new string[logFileNames.Count() - 1];
                for (int i = 0; i < logFileNames.Count(); i++)
                {
                    //インプットファイルの代入
                    if (Path.GetFileName(logFileNames[i]) != _cmd._usrInpt.inHFName)
                    {
                        // Entries are full paths while the comparison uses only the file name, so
                        // inDFName ends up holding the full paths of the data files.
                        _cmd._usrInpt.inDFName[j] = logFileNames[i];
                        j++;
                    }
                }
                Array.Sort(_cmd._usrInpt.inDFName, StringComparer.Ordinal);
                // The cast applies to GetFileLen's result before the division by 100, so a value
                // of 250000 gives a maximum of 2500, the same scale the button path gives its
                // progress bar.
                progressMax?.Invoke((int)_cmd.GetFileLen(_cmd._usrInpt.inDFName) / 100);

                bool Result = false;
                // The conversion runs in a nested task, and any exception becomes a false result
                // instead of faulting the returned task.
                await Task.Run(() =>
                {
                    try
                    {
                        Result = _cmd.LoadD3LogFile(_kishuTbl, progress, cancelFunc);
                    }
                    catch (Exception e)
                    {
                        Result = false;
                    }
                });

                if (!Result)
                {
                    // A failure is reported only when cancelFunc exists and returns false; a
                    // cancelled run, or a null cancelFunc (null == false is false), returns false
                    // with no message.
                    if (cancelFunc?.Invoke() == false)
                    {
                        ShowErrorMessage(Properties.Resources.Msg9);
                    }
                    return false;
                }
                ShowSuccessMessage();
                return true;
            });
        }


        //ロード
        public MainForm()
        {
            // Restores the previous session from Settings. Each combo item must parse as an
            // integer; the item equal to the saved IntvTim is selected, and if several are equal
            // the last one wins.
            InitializeComponent();
            _cmd._usrInpt = new D3Command.userInput();
            _cmd.type3Path = Settings.Default.type3Path;
            //保持した直前の設定を設定しておく----start
            if (Settings.Default.inFullPath != "")
            {
                textBox_input.Text = Settings.Default.inFullPath;
                _cmd._usrInpt.inPath = Path.GetDirectoryName(textBox_input.Text);
                _cmd._usrInpt.inHFName = Path.GetFileName(textBox_input.Text);

            }
            if (Settings.Default.outFullPath != "")
            {
                textBox_output.Text = Settings.Default.outFullPath;
                _cmd._usrInpt.outPath = textBox_output.Text;
            }
            //--intevを指定インターバルに設定しておく------------
            for (int i = 0; i < comb_interval.Items.Count; i++)
            {
                if (int.Parse(comb_interval.Items[i].ToString()) == Settings.Default.IntvTim)
                {
                    comb_interval.SelectedItem = comb_interval.Items[i];
                }
            }
            if (comb_interval.SelectedItem == null)
            {
                // With no saved match the third item becomes the default, so the interval and
                // later SaveSettings always have a selection to parse.
                comb_interval.SelectedItem = comb_interval.Items[2];
            }
            _cmd._usrInpt.interval = int.Parse(comb_interval.SelectedItem.ToString());
            //保持した直前の設定を設定しておく----end
        }
        //コンバートボタン
        public void button_convert_Click(object sender, EventArgs e)
        {
            //エラーチェック
            //--------------------------------
            //0-1---「種別ファイルフォルダ指定」エラーチェック
            if (_cmd.type3Path == "")
            {

                // Checks run in order, and each failure shows one message and stops: type3 folder
                // set, input and output given, interval chosen, type3.set present, output folder
                // existing and overwrite agreed. Settings are saved once these pass, even if the
                // table loads or the input checks after them fail.
                MessageBox.Show(Resources.Msg1);
                return;
            }
            //0-2---「入力ファイル指定」エラーチェック
            if ((textBox_input.Text == "") || (_cmd._usrInpt.inPath == null))
            {

                MessageBox.Show(Resources.Msg2);
                return;
            }
            //0-3---「出力ファイル指定」エラーチェック
            if ((textBox_output.Text == "") || (_cmd._usrInpt.outPath == null))
            {

                MessageBox.Show(Resources.Msg3);
                return;
            }
            //0-4--「インターバル指定」エラーチェック
            if (comb_interval.SelectedItem == null)
            {
                MessageBox.Show(Resources.Msg4);
                return;
            }
            //0-5--type3.setファイルチェック
            if (Directory.Exists(_cmd.type3Path))
            {
                // The folder is tested first because listing the entries of a missing folder
                // throws.
                if (!check_filenm(_cmd.type3Path, "type3.set", SETTYPE.TYPE3SET))
                {
                    return;
                }
            }
            else
            {
                MessageBox.Show(Resources.Msg7);
                return;
            }
            //0-6--出力ファイル名・重複チェック
            _cmd._usrInpt.outPath = textBox_output.Text;
            // As in Convert, any "<output>*.das" file asks before overwriting, and the folder must
            // exist first.
            string outPattern = Path.GetFileName(textBox_output.Text) + "*.das";
            string outFolder = Path.GetDirectoryName(textBox_output.Text);
            if (Directory.Exists(outFolder))
            {
                if (!check_filenm(outFolder, outPattern, SETTYPE.OPFILESET))
                {
                    return;
                }
            }
            else
            {
                MessageBox.Show(Resources.Msg10);
                return;
            }
            if (comb_interval.SelectedItem != null)
            {
                _cmd._usrInpt.interval = int.Parse(comb_interval.SelectedItem.ToString());
            }
            //設定の保存
            SaveSettings();

            //　①登録済み端末種別設定情報を取得する
            if (!_d3Type.LoadType3SetteiTableFile(_cmd.SetteiList, _cmd.type3Path))
            {
                MessageBox.Show(Resources.Msg7);
                return;
            }

            //　②機種情報ファイルを取得する
            if (!_kishuTbl.LoadKishuTableFile(_cmd))
            {
                MessageBox.Show(Resources.Msg8);
                return;
            }



            //1-1---入力ファイルデータをセットしとく
            _cmd._usrInpt.inPath = Path.GetDirectoryName(textBox_input.Text);
            _cmd._usrInpt.inHFName = Path.GetFileName(textBox_input.Text);
            //拡張子check
            if (Path.GetExtension(textBox_input.Text).ToLower() != ".bin")
            {
                // Unlike Convert, this path checks the extension only after both tables have
                // loaded.
                MessageBox.Show(Resources.Msg5);
                return;
            }

            //1-4--ファイル数が４以上..データヘッダ*.binを削除した数
            string logPattern = _cmd._usrInpt.inHFName.Replace("_H", "_*");
            string[] logFileNames = null;
            if (Directory.Exists(_cmd._usrInpt.inPath))
            {
                logFileNames = Directory.GetFileSystemEntries(_cmd._usrInpt.inPath, logPattern);
            }
            else
            {
                MessageBox.Show(Resources.Msg5);
                return;
            }
            if (logFileNames.Count() < 2)
            {
                MessageBox.Show(Resources.Msg5);
                return;
            }

            int j = 0;
            _cmd._usrInpt.inDFName = new string[logFileNames.Count() - 1];
            for (int i = 0; i < logFileNames.Count(); i++)
            {
                //インプットファイルの代入
                if (Path.GetFileName(logFileNames[i]) != _cmd._usrInpt.inHFName)
                {
                    _cmd._usrInpt.inDFName[j] = logFileNames[i];
                    j++;
                }
            }
            Array.Sort(_cmd._usrInpt.inDFName, StringComparer.Ordinal);

            prgForm.progressBar1.Minimum = 0;
            prgForm.progressBar1.Maximum = (int)_cmd.GetFileLen(_cmd._usrInpt.inDFName) / 100;
            prgForm.progressBar1.Value = 0;
            // A successful run leaves the shared dialog's button reading finish, so the cancel
            // caption is restored at the start of each run.
            prgForm.button_cancel.Text = Resources.bttn_cancel;
            DoWorkEventHandler DoWork = (obj, ea) =>
            {
                // 変換中の例外は Convert と同じく失敗(false)とする
                try
                {
                    // ReportProgress and CancellationPending take the place of Convert's progress
                    // and cancelFunc, so the same LoadD3LogFile call serves both paths.
                    ea.Result = _cmd.LoadD3LogFile(_kishuTbl, backgroundWorker1.ReportProgress, () => backgroundWorker1.CancellationPending);
                }
                catch (Exception ex)
                {
                    ea.Result = false;
                }
            };
            //同期通信用スレッド終了時の処理を記述します
            RunWorkerCompletedEventHandler RunWorkerCompleted = (obj, ea) =>
            {
                // Result is a boxed bool; only a true result relabels the button, and a failure
                // leaves the cancel caption with no message.
                if (ea.Result is bool && (bool)ea.Result)
                {
                    prgForm.button_cancel.Text = Resources.bttn_finish;
                }
            };
            //プログレスバー内容更新の時の処理を記述します
            ProgressChangedEventHandler ProgressChanged = (obj, ea) =>
            {
                this.prgForm.progressBar1.Value = ea.ProgressPercentage;
            };
            //プログレスバー開始処理
            try
            {
                // Handlers are added on each click and removed after the dialog closes, so
                // repeated conversions do not stack handlers on the shared worker.
                this.backgroundWorker1.DoWork += DoWork;
                this.backgroundWorker1.ProgressChanged += ProgressChanged;
                this.backgroundWorker1.RunWorkerCompleted += RunWorkerCompleted;
                this.backgroundWorker1.WorkerReportsProgress = true;
                this.backgroundWorker1.WorkerSupportsCancellation = true;

                backgroundWorker1.RunWorkerAsync();
                // ShowDialog blocks until the dialog's button calls Finish; meanwhile the worker
                // runs, and ProgressChanged updates the bar on the UI thread that started it.
                prgForm.ShowDialog(this);
                // ボタンで閉じられたダイアログは変換のキャンセルとして扱う
                backgroundWorker1.CancelAsync();
                this.backgroundWorker1.RunWorkerCompleted -= RunWorkerCompleted;
                this.backgroundWorker1.ProgressChanged -= ProgressChanged;
                this.backgroundWorker1.DoWork -= DoWork;
            }
            catch (Exception ex)
            {
                // Any exception while starting the worker or showing the dialog is reported as
                // Msg9.
                MessageBox.Show(Resources.Msg9);
            }
        }

        private void SetCulture(string culture)
        {
            // Both the formatting culture and the UI culture change. Resources passes a null
            // culture unless one is set, so strings read afterwards on this thread come in the
            // given language; an unknown culture name throws here.
            var ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        //エラーメッセージを表示させる
        private void ShowErrorMessage(string msg)
        {
            MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        //変換成功のメッセージを表示させる
        private void ShowSuccessMessage()
        {
            MessageBox.Show(Resources.Msg_success, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        //inputファイル-オープンボタン
        private void button_opninput_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = _cmd._usrInpt.inPath;
            // Only header files ending in _H.bin are offered, because the data files are found
            // from the header name.
            ofd.Filter = "Bin Files |*_H.bin";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                _cmd._usrInpt.inPath = Path.GetDirectoryName(ofd.FileName);
                _cmd._usrInpt.inHFName = Path.GetFileName(ofd.FileName);
                textBox_input.Text = _cmd._usrInpt.inPath + @"\" + _cmd._usrInpt.inHFName;
            }
        }

        //書き出しファイル作成フォルダ-オープンボタン
        private void button_output_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            // The chosen name is stored whole and is later used as the prefix of the *.das
            // pattern.
            sfd.InitialDirectory = Path.GetDirectoryName(_cmd._usrInpt.outPath);
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                _cmd._usrInpt.outPath = sfd.FileName;
                textBox_output.Text = _cmd._usrInpt.outPath;
            }
        }

        //選択した条件に応じたファイル存在チェック
        private bool check_filenm(string path, string filenm, SETTYPE settype)
        {
            // The pattern may hold wildcards, and matches include folders as well as files.
            string[] entries = Directory.GetFileSystemEntries(path, filenm);

            switch (settype)
            {
                // For output, true means go ahead: either nothing matches, or the user answered
                // Yes to overwriting.
                case SETTYPE.OPFILESET:

                    if (entries.Count() > 0)
                    {
                        DialogResult res = MessageBox.Show(Resources.Msg6, "", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                        if (res == DialogResult.Yes)
                        {
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                        return true;

                case SETTYPE.TYPE3SET:
                    //R1.2----エラー対策（type3.setの場所を別に設定できるようにしたが、そのフォルダがなくなった場合にソフトが落ちるのを防止）
                    if (entries.Count() == 0)
                    {
                        MessageBox.Show(Resources.Msg7);
                        return false;
                    }

                    return true;
            }
            // Reached only for a value outside the two enum members.
            return false;
        }

        //インターバルでコンボ活性時アクションする処理
        private void comb_interval_SelectedValueChanged(object sender, EventArgs e)
        {
            if (comb_interval.SelectedItem != null)
            {
                _cmd._usrInpt.interval = int.Parse(comb_interval.SelectedItem.ToString());
            }
        }

        //出力ファイルテキスト変更時アクションする処理
        private void textBox_output_TextChanged(object sender, EventArgs e)
        {
            _cmd._usrInpt.outPath = textBox_output.Text;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are written on every close, whether or not a conversion ran.
            SaveSettings();
        }

        private void SaveSettings()
        {
            Settings.Default.inFullPath = textBox_input.Text;
            Settings.Default.outFullPath = textBox_output.Text;
            // Relies on the constructor always leaving an item selected; the selected text must
            // parse as an integer.
            Settings.Default.IntvTim = int.Parse(comb_interval.SelectedItem.ToString());
            Settings.Default.type3Path = _cmd.type3Path;
            Settings.Default.Save();
        }

        private void 機種情報ファイル保存場所設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The first dialog's result is not checked; whatever folder is selected afterwards,
            // which after Cancel is the preset one, is what gets tested.
            folderBrowserDialog1.SelectedPath = Settings.Default.type3Path;
            folderBrowserDialog1.ShowDialog();
            if (Directory.Exists(folderBrowserDialog1.SelectedPath))
            {
                //選択したフォルダ、保存先type3.setの確認
                if (!check_filenm(folderBrowserDialog1.SelectedPath, "type3.set", SETTYPE.TYPE3SET))
                {
                    //エラー時、再選択
                    if ((folderBrowserDialog1.ShowDialog() != DialogResult.OK) || !check_filenm(folderBrowserDialog1.SelectedPath, "type3.set", SETTYPE.TYPE3SET))
                    {
                        // One retry is offered: the second dialog must return OK and its folder
                        // must hold type3.set, otherwise the old setting is kept.
                        return;
                    }
                }

                _cmd.type3Path = folderBrowserDialog1.SelectedPath;
                // Only the in-memory setting changes here; SaveSettings writes it to disk on the
                // next conversion or on close.
                Settings.Default.type3Path = folderBrowserDialog1.SelectedPath;
            }
        }

        private void textBox_output_ModifiedChanged(object sender, EventArgs e)
        {
            _cmd._usrInpt.outPath = textBox_output.Text;
        }

        private void バージョン情報AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox box = new AboutBox();
            box.ShowDialog();
            box.Dispose();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {

        }

        private void input_Click(object sender, EventArgs e)
        {

        }

        private void folderBrowserDialog1_HelpRequest(object sender, EventArgs e)
        {

        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {

        }
    }
}
