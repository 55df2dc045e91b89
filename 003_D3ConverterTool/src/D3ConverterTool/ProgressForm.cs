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
            // The designer leaves these true. Turning them off hides them, and the buttons become
            // the only way out.
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ControlBox = false;
        }

        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused except by Finish, which removes this handler for its own Close.
            e.Cancel = true;
        }
        internal void Finish()
        {
            FormClosing -= ProgressForm_FormClosing;
            Close();
            // The form is shown again for the next conversion, so the guard is put back.
            FormClosing += ProgressForm_FormClosing;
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
