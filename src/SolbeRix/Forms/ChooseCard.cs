/*
 * Lets the operator pick a card type before reading a card; the first of the three is preselected,
 * and OK closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace SolbeRix.Forms
{
    /// <summary>
    /// 读卡前选择卡类型
    /// </summary>
    public partial class ChooseCard : Form
    {
        public ChooseCard()
        {
            InitializeComponent();
            rbgCardType.SelectedIndex = 0;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
