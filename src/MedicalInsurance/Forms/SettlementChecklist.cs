/*
 * Looks up settlement records through an insurance service and prints the settlement picked in the
 * grid. Both constructors copy the hospital identity from global variables, and selecting an entry
 * in cbxInterface later overwrites those fields. The query paths build a SQL string, send it under
 * code "09010059" through InvokeHelper and bind the returned table to the grid. Printing reads the
 * current grid row plus the hospital fields, passes them as JSON to printYHCom and shows the
 * returned message when the result code is not "1".
 */
using MedicalInsurance.FormSetter;
using MedicalInsurance.Helper;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Windows.Forms;

namespace MedicalInsurance.Forms
{
    public partial class SettlementChecklist : Form
    {
        /// <summary>
        /// These start from the global values and are replaced by
        /// cbxInterface_SelectedValueChanged; hospitalDr filters the query button's SQL, while the
        /// number, name and area code go into each print request.
        /// </summary>
        private int hospitalDr;
        private int interfaceDr;
        private string hospitalNO;
        private string interfaceNO;
        private string hospitalName;
        private string hospitalAreaCode;

        public SettlementChecklist()
        {
            InitializeComponent();
            this.hospitalDr = Common.GlobalVariables.hospitalDr;
            this.hospitalNO = Common.GlobalVariables.hospitalNO;
            this.hospitalName = Common.GlobalVariables.hospitalName;
            this.hospitalAreaCode = Common.GlobalVariables.hospitalAreaCode;
        }

        //传入单据编号直接查询
        public SettlementChecklist(JObject joParam)
        {
            InitializeComponent();
            this.hospitalDr = Common.GlobalVariables.hospitalDr;
            this.hospitalNO = Common.GlobalVariables.hospitalNO;
            this.hospitalName = Common.GlobalVariables.hospitalName;
            this.hospitalAreaCode = Common.GlobalVariables.hospitalAreaCode;
            // With no parameter the form opens with an empty grid, the same as the parameterless
            // constructor.
            if (joParam == null) return;
            string setlID = JsonHelper.getJsonValue(joParam, "setl_id");
            // An absent or empty setl_id leaves the grid unbound and only shows a prompt.
            if (setlID == "")
            {
                MessageBox.Show("根据传入的结算编号为查询到相关信息，请手动输入查询！");
            }
            else
            {
                string strSql = "SELECT * FROM  MedInsu_Tables.Settlement WHERE Hosp_Dr=" + Common.GlobalVariables.hospitalDr;

                strSql += " and SettlementID='" + EscapeSqlValue(setlID) + "'";

                JObject job1 = new JObject();
                job1.Add("sqlStr", strSql);
                JArray jar = new JArray();
                jar.Add(job1);
                JObject job = new JObject();
                job.Add("params", jar);
                // The request has the shape {"params":[{"sqlStr":...}],"code":"09010059"}, the
                // same shape btnQuery_Click_1 sends.
                job.Add("code", "09010059");
                InvokeHelper ih = new InvokeHelper();
                JObject joRes = ih.invokeInsuService(job.ToString(), "查询结算信息");
                // The grid is bound to a DataTable because btnDownload_Click casts DataSource back
                // to DataTable.
                DataTable dt = (DataTable)joRes["result"]["data"].ToObject(typeof(DataTable));
                this.dgvSettlRecord.DataSource = dt;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal; for example
        /// O'Neil becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void rbgDirecType_ValueChanged(object sender, int index, string text)
        {

        }
        private void btnQuery_Click(object sender, EventArgs e)
        {


        }

        private void btnQuery_Click_1(object sender, EventArgs e)
        {
            string strSql = "SELECT * FROM  MedInsu_Tables.Settlement WHERE Hosp_Dr=" + hospitalDr;
            // Both bounds are strict and use the pickers' text. With the defaults from Load, a
            // record stamped exactly 23:59:59 falls outside the range.
            strSql += " and OccurTime>'" + EscapeSqlValue(this.dpST.Text) + "'";
            strSql += " and OccurTime<'" + EscapeSqlValue(this.dpED.Text) + "'";
            // A text box left empty adds no condition, so only the date range and hospital limit
            // the rows.
            if (this.tbName.Text != "")
            {
                strSql += " and PatientName='" + EscapeSqlValue(this.tbName.Text) + "'";
            }
            if (this.tbPatSettlID.Text != "")
            {
                strSql += " and SettlementID='" + EscapeSqlValue(this.tbPatSettlID.Text) + "'";
            }
            if (this.tbHisNO.Text != "")
            {
                strSql += " and Adm_Dr='" + EscapeSqlValue(this.tbHisNO.Text) + "'";
            }

            // Index 1 of the bill type group selects BillType=1 and index 2 selects BillType=-1.
            // Index 0 or no selection adds no bill type filter.
            if (this.rbgBillType.SelectedIndex == 1)
            {
                strSql += " and BillType=1";
            }
            else if (this.rbgBillType.SelectedIndex == 2)
            {
                strSql += " and BillType=-1";
            }
            JObject job1 = new JObject();
            job1.Add("sqlStr", strSql);
            JArray jar = new JArray();
            jar.Add(job1);
            JObject job = new JObject();
            job.Add("params", jar);
            job.Add("code", "09010059");
            InvokeHelper ih = new InvokeHelper();
            JObject joRes = ih.invokeInsuService(job.ToString(), "查询结算信息");
            DataTable dt = (DataTable)joRes["result"]["data"].ToObject(typeof(DataTable));
            this.dgvSettlRecord.DataSource = dt;

        }

        /// <summary>
        /// Prints for the grid's current row. It finds that row in the bound table through the
        /// grid row's bound item, so a sorted grid prints the selected settlement. Nothing happens
        /// when there is no data or no selection.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            InvokeHelper ih = new InvokeHelper();
            DataTable dt = (DataTable)this.dgvSettlRecord.DataSource;
            if (dt == null || this.dgvSettlRecord.CurrentRow == null) return;
            string resultStr = "";
            JObject job = new JObject();
            int index = dt.Rows.IndexOf(((DataRowView)this.dgvSettlRecord.CurrentRow.DataBoundItem).Row);
            job.Add("setl_id", dt.Rows[index]["SettlementID"].ToString());
            job.Add("psn_no", dt.Rows[index]["PersonnelNO"].ToString());
            job.Add("mdtrt_id", dt.Rows[index]["MdtrtID"].ToString());
            job.Add("med_type", dt.Rows[index]["MedicalType"].ToString());
            // The area code, hospital number and name come from the last interface chosen, or from
            // the globals if none was chosen.
            job.Add("mdtrtarea_admvs", hospitalAreaCode);
            job.Add("fixmedins_code", hospitalNO);
            job.Add("fixmedins_name", hospitalName);
            ih.printYHCom(job.ToString(), out resultStr);
            // printYHCom fills resultStr with JSON; any code other than "1" shows its message to
            // the user.
            JObject jo = JObject.Parse(resultStr);
            if (JsonHelper.getJsonValue(jo, "code") != "1")
            {
                 MessageBox.Show(JsonHelper.getJsonValue(jo, "message"));
            }

        }

        private void SettlementChecklist_Load(object sender, EventArgs e)
        {
            // The default range runs from the start to the end of today, in the same text form the
            // query inserts into its SQL.
            this.dpST.Text = DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
            this.dpED.Text = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");
            ComboxSetter cbs = new ComboxSetter();
            cbs.setCbxInterfaceDataSource(cbxInterface);
            GridViewSetter gvs = new GridViewSetter();
            gvs.SetHeaderTextOfSettlList(dgvSettlRecord);
            this.rbgAdmType.SelectedIndex = 0;
            // Because index 1 is preselected, a first query is limited to BillType=1 unless the
            // user changes it.
            this.rbgBillType.SelectedIndex = 1;
            // The handler is attached after the combo is filled, so selection changes raised while
            // filling it do not overwrite the hospital fields.
            cbxInterface.SelectedValueChanged += new EventHandler(cbxInterface_SelectedValueChanged);
        }

        private void cbxInterface_SelectedValueChanged(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)cbxInterface.DataSource;
            // The combo's selected index is used directly as a row index into its DataTable, so
            // the items must stay in table order. int.Parse throws if HospitalDr or ID is not an
            // integer.
            int index = this.cbxInterface.SelectedIndex;

            this.hospitalNO = dt.Rows[index]["HospitalNO"].ToString();
            this.hospitalName = dt.Rows[index]["HospitalName"].ToString();
            this.hospitalDr = int.Parse(dt.Rows[index]["HospitalDr"].ToString());
            this.interfaceNO = dt.Rows[index]["InterfaceNO"].ToString();
            this.interfaceDr = int.Parse(dt.Rows[index]["ID"].ToString());
            this.hospitalAreaCode = dt.Rows[index]["AreaCode"].ToString();

        }

        private void uiPanel1_Click(object sender, EventArgs e)
        {

        }
    }
}
