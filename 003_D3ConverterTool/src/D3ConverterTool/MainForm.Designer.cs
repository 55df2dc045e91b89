namespace D3ConverterTool
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.output = new System.Windows.Forms.Label();
            this.input = new System.Windows.Forms.Label();
            this.button_convert = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label_s = new System.Windows.Forms.Label();
            this.comb_interval = new System.Windows.Forms.ComboBox();
            this.interval = new System.Windows.Forms.Label();
            this.button_output = new System.Windows.Forms.Button();
            this.textBox_output = new System.Windows.Forms.TextBox();
            this.textBox_input = new System.Windows.Forms.TextBox();
            this.button_opninput = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.設定SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.機種情報ファイル保存場所設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.バージョン情報AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // output
            // 
            resources.ApplyResources(this.output, "output");
            this.output.Name = "output";
            // 
            // input
            // 
            resources.ApplyResources(this.input, "input");
            this.input.Name = "input";
            this.input.Click += new System.EventHandler(this.input_Click);
            // 
            // button_convert
            // 
            resources.ApplyResources(this.button_convert, "button_convert");
            this.button_convert.Name = "button_convert";
            this.button_convert.UseVisualStyleBackColor = true;
            this.button_convert.Click += new System.EventHandler(this.button_convert_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // label_s
            // 
            resources.ApplyResources(this.label_s, "label_s");
            this.label_s.Name = "label_s";
            // 
            // comb_interval
            // 
            this.comb_interval.FormattingEnabled = true;
            this.comb_interval.Items.AddRange(new object[] {
            resources.GetString("comb_interval.Items"),
            resources.GetString("comb_interval.Items1"),
            resources.GetString("comb_interval.Items2"),
            resources.GetString("comb_interval.Items3"),
            resources.GetString("comb_interval.Items4"),
            resources.GetString("comb_interval.Items5"),
            resources.GetString("comb_interval.Items6"),
            resources.GetString("comb_interval.Items7"),
            resources.GetString("comb_interval.Items8")});
            resources.ApplyResources(this.comb_interval, "comb_interval");
            this.comb_interval.Name = "comb_interval";
            // 
            // interval
            // 
            resources.ApplyResources(this.interval, "interval");
            this.interval.Name = "interval";
            // 
            // button_output
            // 
            resources.ApplyResources(this.button_output, "button_output");
            this.button_output.Name = "button_output";
            this.button_output.UseVisualStyleBackColor = true;
            this.button_output.Click += new System.EventHandler(this.button_output_Click);
            // 
            // textBox_output
            // 
            resources.ApplyResources(this.textBox_output, "textBox_output");
            this.textBox_output.Name = "textBox_output";
            this.textBox_output.ModifiedChanged += new System.EventHandler(this.textBox_output_ModifiedChanged);
            // 
            // textBox_input
            // 
            resources.ApplyResources(this.textBox_input, "textBox_input");
            this.textBox_input.Name = "textBox_input";
            // 
            // button_opninput
            // 
            resources.ApplyResources(this.button_opninput, "button_opninput");
            this.button_opninput.Name = "button_opninput";
            this.button_opninput.UseVisualStyleBackColor = true;
            this.button_opninput.Click += new System.EventHandler(this.button_opninput_Click);
            // 
            // saveFileDialog1
            // 
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // menuStrip1
            // 
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.設定SToolStripMenuItem,
            this.ヘルプHToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // 設定SToolStripMenuItem
            // 
            resources.ApplyResources(this.設定SToolStripMenuItem, "設定SToolStripMenuItem");
            this.設定SToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.機種情報ファイル保存場所設定ToolStripMenuItem});
            this.設定SToolStripMenuItem.Name = "設定SToolStripMenuItem";
            // 
            // 機種情報ファイル保存場所設定ToolStripMenuItem
            // 
            resources.ApplyResources(this.機種情報ファイル保存場所設定ToolStripMenuItem, "機種情報ファイル保存場所設定ToolStripMenuItem");
            this.機種情報ファイル保存場所設定ToolStripMenuItem.Name = "機種情報ファイル保存場所設定ToolStripMenuItem";
            this.機種情報ファイル保存場所設定ToolStripMenuItem.Click += new System.EventHandler(this.機種情報ファイル保存場所設定ToolStripMenuItem_Click);
            // 
            // ヘルプHToolStripMenuItem
            // 
            resources.ApplyResources(this.ヘルプHToolStripMenuItem, "ヘルプHToolStripMenuItem");
            this.ヘルプHToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.バージョン情報AToolStripMenuItem});
            this.ヘルプHToolStripMenuItem.Name = "ヘルプHToolStripMenuItem";
            // 
            // バージョン情報AToolStripMenuItem
            // 
            resources.ApplyResources(this.バージョン情報AToolStripMenuItem, "バージョン情報AToolStripMenuItem");
            this.バージョン情報AToolStripMenuItem.Name = "バージョン情報AToolStripMenuItem";
            this.バージョン情報AToolStripMenuItem.Click += new System.EventHandler(this.バージョン情報AToolStripMenuItem_Click);
            // 
            // folderBrowserDialog1
            // 
            resources.ApplyResources(this.folderBrowserDialog1, "folderBrowserDialog1");
            this.folderBrowserDialog1.HelpRequest += new System.EventHandler(this.folderBrowserDialog1_HelpRequest);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.output);
            this.Controls.Add(this.input);
            this.Controls.Add(this.button_convert);
            this.Controls.Add(this.label_s);
            this.Controls.Add(this.comb_interval);
            this.Controls.Add(this.interval);
            this.Controls.Add(this.button_output);
            this.Controls.Add(this.textBox_output);
            this.Controls.Add(this.textBox_input);
            this.Controls.Add(this.button_opninput);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label output;
        private System.Windows.Forms.Label input;
        private System.Windows.Forms.Button button_convert;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label_s;
        private System.Windows.Forms.ComboBox comb_interval;
        private System.Windows.Forms.Label interval;
        private System.Windows.Forms.Button button_output;
        private System.Windows.Forms.TextBox textBox_output;
        private System.Windows.Forms.TextBox textBox_input;
        private System.Windows.Forms.Button button_opninput;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        public System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 設定SToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 機種情報ファイル保存場所設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ヘルプHToolStripMenuItem;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolStripMenuItem バージョン情報AToolStripMenuItem;
    }
}
