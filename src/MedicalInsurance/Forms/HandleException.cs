/*
 * Shows a dialog whose one close button, also set as the form's cancel button, closes it with a
 * Cancel result.
 */
using System;
using System.Windows.Forms;

namespace MedicalInsurance.Forms
{
    /// <summary>
    /// 异常处理
    /// </summary>
    public partial class HandleException : Form
    {
        public HandleException()
        {
            InitializeComponent();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
