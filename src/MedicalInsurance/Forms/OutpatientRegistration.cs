/*
 * Collects registration choices in a modal dialog. Three combo boxes are filled from a dictionary,
 * each under its own category: "insutype", "med_type" and "psn_setlway". Each selection handler
 * copies the chosen value into a public string field. Diagnosis rows come in through the
 * DtDiagnose setter, and typed codes and names go out through read-only properties. After an OK
 * result, the caller reads the fields and properties.
 */
using MedicalInsurance.Common;
using MedicalInsurance.FormSetter;
using System;
using System.Data;
using System.Windows.Forms;

namespace MedicalInsurance.Forms
{
    /// <summary>
    /// 医保登记：险种、医疗类别、结算方式取自医保字典，诊断由HIS带入
    /// </summary>
    public partial class OutpatientRegistration : Form
    {
        /// <summary>
        /// These stay null until their combo box raises SelectedIndexChanged; a null SelectedValue
        /// becomes an empty string via Convert.ToString.
        /// </summary>
        public string insuType;
        public string med_type;
        public string psn_setlway;

        public OutpatientRegistration()
        {
            InitializeComponent();
            // With auto-generation off, only grid columns already defined receive data from the
            // bound table.
            dgvDiagnose.AutoGenerateColumns = false;
            ComboxSetter cbxSetter = new ComboxSetter();
            cbxSetter.setCbxDictionaryDataSource(GlobalVariables.interfaceDr.ToString(), "insutype", dblkcbxInsuranceType);
            cbxSetter.setCbxDictionaryDataSource(GlobalVariables.interfaceDr.ToString(), "med_type", dblkcbxMedicalType);
            cbxSetter.setCbxDictionaryDataSource(GlobalVariables.interfaceDr.ToString(), "psn_setlway", dblkcbxSettelmentWay);
        }

        public DataTable DtDiagnose
        {
            // Write-only: each assignment replaces the grid's previous data source.
            set { dgvDiagnose.DataSource = value; }
        }

        public string diseCodg { get { return tbDiseCodg.Text; } }
        public string diseName { get { return tbDiseName.Text; } }
        public string oprn_oprt_code { get { return tbOprnOprtCode.Text; } }
        public string oprn_oprt_name { get { return tbOprnOprtName.Text; } }
        public string mdtrt_grp_type { get { return tbMdtrtGrpType.Text; } }

        private void dblkcbxInsuranceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            insuType = Convert.ToString(dblkcbxInsuranceType.SelectedValue);
        }

        private void dblkcbxMedicalType_SelectedIndexChanged(object sender, EventArgs e)
        {
            med_type = Convert.ToString(dblkcbxMedicalType.SelectedValue);
        }

        private void dblkcbxSettelmentWay_SelectedIndexChanged(object sender, EventArgs e)
        {
            psn_setlway = Convert.ToString(dblkcbxSettelmentWay.SelectedValue);
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // The OK result tells the caller of ShowDialog to read the selections.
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
