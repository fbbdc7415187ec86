/*
 * Collects input for a mutual-aid settlement: the constructor fills the interface combo box and
 * selects the first option in both radio groups, and OK copies the typed amount and the two
 * selected indexes into public string fields before closing with an OK result, while Cancel closes
 * without writing them.
 */
using MedicalInsurance.FormSetter;
using System;
using System.Windows.Forms;

namespace MedicalInsurance.Forms
{
    /// <summary>
    /// 共济结算：选择共济接口并录入共济参数
    /// </summary>
    public partial class MutualAidChooser : Form
    {
        public string mutualAidPay; // 授权支付金额
        public string relation; // 同省市
        public string set_flag; // 同单位

        public MutualAidChooser()
        {
            InitializeComponent();
            ComboxSetter cbxSetter = new ComboxSetter();
            cbxSetter.setCbxInterfaceDataSource(cbxInterface);
            rbgRelation.SelectedIndex = 0;
            rbgSetFlag.SelectedIndex = 0;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            mutualAidPay = tbMutualAidPay.Text;
            // Stores the selected index as text, "0" for the first option and "1" for the second.
            relation = rbgRelation.SelectedIndex.ToString();
            set_flag = rbgSetFlag.SelectedIndex.ToString();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
