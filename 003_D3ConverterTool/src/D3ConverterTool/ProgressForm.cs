using D3ConverterTool.Properties;
using System;
using System.Windows.Forms;

namespace D3ConverterTool
{
    internal partial class ProgressForm : Form
    {
        internal ProgressForm()
        {
            InitializeComponent();
            // The designer leaves these true, so toggling hides them and the buttons become the
            // only way out.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;
            this.ControlBox = !this.ControlBox;
        }

        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused until Finish removes this handler.
            e.Cancel = true;
        }
        internal void Finish()
        {
            FormClosing -= ProgressForm_FormClosing;
            Close();
        }
        private void button_cancel_Click(object sender, EventArgs e)
        {
            Finish();
        }

        private void button_finish_Click(object sender, EventArgs e)
        {
            Finish();
        }
    }
}
