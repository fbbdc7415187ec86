/*
 * Shows the patient's base details from the converted card data and lists the insurance records in
 * a grid so the operator can pick one. OK stores the picked record in joSelectedInsuInfo and
 * closes with DialogResult.OK, and Cancel closes with DialogResult.Cancel. The constructor throws
 * when the platform reports a failed conversion, so the form is never shown in that case.
 */
using MedicalInsurance.Helper;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Windows.Forms;

namespace MedicalInsurance.Forms
{
    /// <summary>
    /// 读卡后选择参保信息：iData为09010054编码转换的返回（result.baseinfo、result.insuinfo）
    /// </summary>
    public partial class PatientInsuInfo : Form
    {
        public JObject joSelectedInsuInfo;
        private JArray jaInsuInfo;

        public PatientInsuInfo(JObject iData)
        {
            InitializeComponent();
            string errMsg;
            // A non-zero result means failure, and the message it fills is carried in the
            // exception.
            if (JsonHelper.parseBusinessJson(iData, out errMsg) != 0)
            {
                throw new Exception("患者信息编码转换失败：" + errMsg);
            }
            lblBaseInfo.Text = "姓名：" + JsonHelper.getJsonValue(iData, "result.baseinfo.psn_name")
                + "    性别：" + JsonHelper.getJsonValue(iData, "result.baseinfo.gend")
                + "    出生日期：" + JsonHelper.getJsonValue(iData, "result.baseinfo.brdy")
                + "\r\n证件号码：" + JsonHelper.getJsonValue(iData, "result.baseinfo.certno")
                + "    人员编号：" + JsonHelper.getJsonValue(iData, "result.baseinfo.psn_no");
            jaInsuInfo = JArray.FromObject(iData["result"]["insuinfo"]);
            dgvInsuInfo.AutoGenerateColumns = false;
            // The grid is bound to a DataTable converted from the array, but the choice is read
            // back from jaInsuInfo by row index, so the grid's row order must match the array's.
            dgvInsuInfo.DataSource = jaInsuInfo.ToObject(typeof(DataTable));
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            if (dgvInsuInfo.SelectedIndex < 0)
            {
                MessageBox.Show("请选择参保信息！");
                return;
            }
            joSelectedInsuInfo = (JObject)jaInsuInfo[dgvInsuInfo.SelectedIndex];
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
