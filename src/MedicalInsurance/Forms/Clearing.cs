/*
 * Reconciles hospital settlement records against the insurance centre's statement totals on a
 * Windows form. Clearing_Load fills the interface and dictionary combo boxes, picks the default
 * grouping and sets the date pickers to the whole previous month. uiButton1_Click builds an
 * aggregate SQL query from those controls, sends it through InvokeHelper and binds the returned
 * table to dgvSettlSummary. Check_Single then reads the selected summary row and the same date
 * pickers, posts them to the centre as service 3201 and reports whether the centre's result
 * matches. The shared ComboxSetter and GlobalVariables.interfaceDr tie the interface choice to
 * which dictionaries the combo boxes list.
 */
using MedicalInsurance.Common;
using MedicalInsurance.FormSetter;
using MedicalInsurance.Helper;
using MedicalInsurance.Business;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace MedicalInsurance.Forms
{
    public partial class Clearing : Form
    {
        private UIDataGridViewFooter dgvHisSettlRecFooter = new UIDataGridViewFooter();
        /// <summary>
        /// One setter instance is shared by Clearing_Load and both interface-change handlers, which
        /// reload the same combo boxes through it.
        /// </summary>
        private ComboxSetter cbxSetter = new ComboxSetter();
        private string txtPath;
        private string txtName;
        private string finalAchPath;
        private JObject jo9102Rtn = new JObject();
        private System.ComponentModel.IContainer components = null;

        private UITabControl uiTabControl1;
        private TabPage tabPage1;
        private UIPanel uiPanel2;
        private UIPanel uiPanel1;
        private TabPage tabPage3;
        private UITabControl uiTabControl3;
        private TabPage tabPage6;
        private TabPage tabPage7;
        private TabPage tabPage8;
        private UITabControl uiTabControl2;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private UIGroupBox uiGroupBox1;
        private UIButton btnClose;
        private UIButton btnBatchCheck;
        private UIButton btnQuerySettlSummary;
        private UIGroupBox gbDateTime;
        private UIDatetimePicker dpED;
        private UIDatetimePicker dpST;
        private UIGroupBox gbConditionSet;
        private UICheckBoxGroup cbgGroupSet;
        private UILabel uiLabel1;
        private UIComboBox cbxValid;
        private UILabel uiLabel5;
        private UILabel uiLabel4;
        private UIComboBox cbxClrType;
        private UILabel uiLabel3;
        private UIComboBox cbxInsuType;
        private UILabel uiLabel2;
        private UIDataGridView dgvHisSettlRec;
        private UIDataGridView dgvCenterSettlRec;
        private UIDataGridView dgvSettlSummary;
        private UIRichTextBox rtbCheckDetailLog;
        private UIRichTextBox rtbCheckLog;
        private UITextBox tbSettlOption;
        private UIContextMenuStrip cmsCheck;
        private ToolStripMenuItem tsmCheck_Single;
        private ToolStripMenuItem tsmCheckDetail_Single;
        private ToolStripMenuItem tsmCheck_Batch;
        private ToolStripMenuItem tsmCheckDetail_Batch;
        private ToolStripMenuItem tsmHisRecord;
        private ToolStripMenuItem tsmAICheck;
        private UIComboBox cbxInterface;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem 导出TXTToolStripMenuItem;
        private ToolStripMenuItem tsmExport;
        private ToolStripMenuItem tsmCompress;
        private ToolStripMenuItem tsmUploadZIP;
        private ToolStripMenuItem tsm3202;
        private ToolStripMenuItem tsmDownload;
        private ToolStripMenuItem tsmUnCompress;
        private ToolStripMenuItem tsmImport;
        private ToolStripMenuItem tsmZIPToSDec;
        private UISymbolButton btnReduceOndDay;
        private UISymbolButton btnAddOneDay;
        private TabPage tabPage2;
        private UIPanel uiPanel4;
        private UITabControl uiTabControl4;
        private TabPage tabPage9;
        private UIDataGridView dgvHisSettlRec_2;
        private UITabControl uiTabControl5;
        private TabPage tabPage12;
        private UIDataGridView dgvClearingSum;
        private UIPanel uiPanel3;
        private UIGroupBox uiGroupBox2;
        private UIComboBox cbInterface_2;
        private UITextBox tbSettlOption_2;
        private UIComboBox cbValid_2;
        private UILabel uiLabel6;
        private UILabel uiLabel7;
        private UIComboBox cbClrType_2;
        private UILabel uiLabel8;
        private UIComboBox cbInsutype_2;
        private UILabel uiLabel9;
        private UILabel uiLabel10;
        private UIGroupBox uiGroupBox3;
        private UIButton btnClose_2;
        private UIButton btnPatchClr;
        private UIButton btnQueryClrSum;
        private UIGroupBox uiGroupBox4;
        private UISymbolButton btnReduceMonth;
        private UISymbolButton btnAddMonth;
        private UIDatetimePicker dpED_2;
        private UIDatetimePicker dpST_2;
        private UIContextMenuStrip cmsClearing;
        private ToolStripMenuItem tmsClearing_2;
        private ToolStripMenuItem tmsHisSettlRecord_2;
        private UIComboBox cbClrWay_2;
        private UILabel uiLabel11;
        private UIDataGridView dgvClearingData;
        private UIPanel uiPanel5;
        private UIButton btnClose_3;
        private UIButton btnQueryClearing;
        private UIGroupBox uiGroupBox5;
        private UIDatetimePicker dpED_3;
        private UIDatetimePicker dpST_3;
        private UIRadioButtonGroup rbgTimeWay;
        private UIGroupBox uiGroupBox6;
        private UIComboBox cbInterface_3;
        private UIComboBox cbValid_3;
        private UILabel uiLabel13;
        private UILabel uiLabel17;
        private UIButton btnCancleClearing;
        private TextBox tbTmp;
        private TabPage tabPage10;
        private UIPanel uiPanel7;
        private UITabControl uiTabControl6;
        private TabPage tabPage14;
        private UIRichTextBox rtbOthCheckResultRecord;
        private UITabControl uiTabControl7;
        private TabPage tabPage15;
        private UIDataGridView dgvOthCheck;
        private UIPanel uiPanel6;
        private UIGroupBox uiGroupBox7;
        private UITextBox uiTextBox1;
        private UIComboBox cbxValid_O;
        private UILabel uiLabel12;
        private UILabel uiLabel14;
        private UIComboBox cbxClrType_O;
        private UILabel uiLabel15;
        private UIGroupBox uiGroupBox8;
        private UIButton uiButton1;
        private UIButton uiButton2;
        private UIButton uiButton3;
        private UIGroupBox uiGroupBox9;
        private UISymbolButton uiSymbolButton1;
        private UISymbolButton uiSymbolButton2;
        private UIDatetimePicker dpED_O;
        private UIDatetimePicker dpST_O;
        private UIComboBox cbOtherPlaceFlag;
        private UILabel uiLabel19;
        private UIContextMenuStrip cmdOthPlcCheck;
        private ToolStripMenuItem tsmOthPlcCheck;
        private UITextBox tbInsuPlc;
        private UILabel uiLabel18;
        private ToolStripMenuItem tsmHandCheck;

        public Clearing()
        {
            // Creates the controls declared above; none of them hold data until Clearing_Load
            // fills them.
            InitializeComponent();
        }
        /// <summary>
        /// Builds one aggregate SQL statement from the filter and grouping controls and shows its
        /// rows in dgvSettlSummary. The column aliases it uses (insutype, clr_type, setl_optins,
        /// medfee_sumamt and the rest) are the names Check_Single later reads, so renaming one
        /// breaks the check.
        /// </summary>
        private void uiButton1_Click(object sender, EventArgs e)
        {
            // The interface combo's data table supplies both HospitalDr and ID for the selected
            // row, and selectedIndex indexes that table directly.
            DataTable dtInterface = (DataTable)cbxInterface.DataSource;
            int selectedIndex = this.cbxInterface.SelectedIndex;
            string strSQL = "SELECT SUM(billType*Sumamt) AS medfee_sumamt,count(*) AS fixmedins_setl_cnt," +
                            "SUM(billType*PersonCashPay) AS cash_payamt, " +
                            " SUM(billType*AccountPaySumamt) AS acct_pay,SUM(billType*FundPaySumamt) AS fund_pay_sumamt  ";
            // Each checked grouping option below appends its column to both the select list and
            // this clause, with a trailing comma, which keeps the two lists in step.
            string strSQL_Group = " Group By";
            if (cbgGroupSet.GetItemCheckState(0))
            {
                strSQL += ",Interface_Dr";
                strSQL_Group += " Interface_Dr,";
            }
            if (cbgGroupSet.GetItemCheckState(1))
            {
                strSQL += ",InsuranceType as insutype";
                strSQL_Group += " InsuranceType,";
            }
            if (cbgGroupSet.GetItemCheckState(2))
            {
                strSQL += ",ClearingType as clr_type";
                strSQL_Group += " ClearingType,";
            }
            if (cbgGroupSet.GetItemCheckState(3))
            {
                strSQL += ",ClearingOrgan as setl_optins";
                strSQL_Group += " ClearingOrgan,";
            }
            if (cbgGroupSet.GetItemCheckState(4))
            {
                strSQL += ",BillType";
                strSQL_Group += " BillType,";
            }
            // Hosp_Dr always comes from the selected interface row, even when the interface text
            // is empty and no interface_dr filter is added below.
            strSQL = strSQL + " FROM  MedInsu_Tables.Settlement WHERE Hosp_Dr=" + dtInterface.Rows[selectedIndex]["HospitalDr"].ToString();
            // Both bounds are inclusive, as the centre's statement period is, so a record stamped
            // exactly at the start or end time (23:59:59 by default) is counted.
            strSQL = strSQL + " and OccurTime>='" + this.dpST.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            strSQL = strSQL + " and OccurTime<='" + this.dpED.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            if (this.cbxInterface.Text != "")
            {
                strSQL = strSQL + " and interface_dr =" + dtInterface.Rows[selectedIndex]["ID"].ToString();
            }
            if (this.cbxInsuType.Text != "")
            {
                // Single quotes are doubled before the value is spliced into the literal, so a
                // quote in the selection stays inside the SQL string.
                strSQL = strSQL + " and InsuranceType ='" + Convert.ToString(cbxInsuType.SelectedValue).Replace("'", "''") + "'";
            }
            if (this.cbxClrType.Text != "")
            {
                strSQL = strSQL + " and ClearingType ='" + Convert.ToString(cbxClrType.SelectedValue).Replace("'", "''") + "'";
            }
            if (this.tbSettlOption.Text != "")
            {
                strSQL = strSQL + " and ClearingOrgan ='" +  tbSettlOption.Text.Replace("'", "''")  + "'";
            }
            // Index 0 applies no validity filter, index 1 keeps ValidFlag 1 and any other index
            // keeps ValidFlag -1.
            if (cbxValid.SelectedIndex != 0)
            {
                if (cbxValid.SelectedIndex == 1)
                    strSQL += " and ValidFlag =1";
                else
                    strSQL += " and ValidFlag =-1";
            }
            // With interface 1 set globally, only records with one of the two listed
            // insuplc_admdvs codes are summed.
            if(GlobalVariables.interfaceDr == 1)
            {
                strSQL += " and (insuplc_admdvs='519900' or insuplc_admdvs='510000')";
            }
            // With no grouping option checked the clause is still the bare " Group By", which does
            // not end in a comma, so it is dropped and one total row comes back. Example: options
            // 1 and 2 checked give " Group By InsuranceType, ClearingType," and only the final
            // comma is removed.
            if (strSQL_Group.EndsWith(","))
                strSQL_Group = strSQL_Group.Remove(strSQL_Group.Length - 1, 1);
            else
                strSQL_Group = "";
            strSQL += strSQL_Group;
            // The request is sent as {"params":[{"sqlStr":...}],"code":"09010061"}, and the
            // result.data part of the reply is converted into the grid's DataTable.
            JObject joParams = new JObject();
            joParams.Add("sqlStr", strSQL);

            JArray ja = new JArray();
            ja.Add(joParams);
            JObject joInput = new JObject();
            joInput.Add("params", ja);
            joInput.Add("code", "09010061");
            InvokeHelper ivkHelper = new InvokeHelper();
            JObject joRtn = ivkHelper.invokeInsuService(joInput.ToString(), "查询汇总结算信息");
            DataTable dt = (DataTable)joRtn["result"]["data"].ToObject(typeof(DataTable));

            this.dgvSettlSummary.DataSource = dt;
        }

        /// <summary>
        /// Populates every combo box, grid header and default date range; the interface-change
        /// handlers are attached only after the first data sources are set.
        /// </summary>
        private void Clearing_Load(object sender, EventArgs e)
        {
            {
                cbxSetter.setCbxInterfaceDataSource(this.cbxInterface);
                cbxSetter.setCbxInterfaceDataSource(this.cbInterface_2);
                cbxSetter.setCbxInterfaceDataSource(this.cbInterface_3);

                cbxSetter.setCbxDictionaryDataSource(GlobalVariables.interfaceDr.ToString(), "insutype", cbxInsuType);
                cbxSetter.setCbxDictionaryDataSource(GlobalVariables.interfaceDr.ToString(), "clr_type", cbxClrType);
                cbxSetter.setCbxDictionaryDataSource(GlobalVariables.interfaceDr.ToString(), "clr_type", cbClrType_2);
                cbxSetter.setCbxDictionaryDataSource(GlobalVariables.interfaceDr.ToString(), "clr_way", cbClrWay_2);

                // The clearing-type list for cbxClrType_O is always loaded for interface 1,
                // whichever interface is selected.
                cbxSetter.setCbxDictionaryDataSource("1", "clr_type", cbxClrType_O);
                this.cbxInterface.SelectedValueChanged += cbxInterface_SelectedValueChanged;
                this.cbInterface_2.SelectedValueChanged += cbInterface_2_SelectedValueChanged;

                GridViewSetter gridViewSetter = new GridViewSetter();
                gridViewSetter.SetHeaderTextOfCheck(dgvSettlSummary);
                gridViewSetter.SetHeaderTextOfClearing(this.dgvClearingSum);
                gridViewSetter.SetHeaderTextOfClearingData(this.dgvClearingData);
                gridViewSetter.SetHeaderTextOfOthPlcCheck(dgvOthCheck);
                // All grouping options except index 4 (BillType) start checked, so a first query
                // already returns the insutype, clr_type and setl_optins columns that Check_Single
                // requires.
                this.cbgGroupSet.SelectAll();
                this.cbgGroupSet.SetItemCheckState(4, false);
                cbxValid.SelectedIndex = 0;
                cbValid_2.SelectedIndex = 1;
                cbValid_3.SelectedIndex = 0;
                rbgTimeWay.SelectedIndex = 0;
                DateTime dtST_In, dtED_In;
                // AddDays(1 - Day) moves to the 1st of the current month before AddMonths(-1), so
                // the start is the 1st of the previous month; on the 15th, AddDays(-14) gives the
                // 1st. Taking the month first could land on a shorter month's last day and then
                // skew the day arithmetic.
                dtST_In = DateTime.Now.AddDays(1 - DateTime.Now.Day).AddMonths(-1);
                // Subtracting the day number steps back to day 0 of the current month, which is
                // the last day of the previous month; on the 15th this is AddDays(-15).
                dtED_In = DateTime.Now.AddDays(0 - DateTime.Now.Day);
                // Start pickers get midnight and end pickers 23:59:59, so the default range covers
                // the whole previous month.
                dpST.Text = dtST_In.ToString("yyyy-MM-dd 00:00:00");
                dpED.Text = dtED_In.ToString("yyyy-MM-dd 23:59:59");
                dpST_O.Text = dtST_In.ToString("yyyy-MM-dd 00:00:00");
                dpED_O.Text = dtED_In.ToString("yyyy-MM-dd 23:59:59");
                dpST_2.Text = dtST_In.ToString("yyyy-MM-dd 00:00:00");
                dpED_2.Text = dtED_In.ToString("yyyy-MM-dd 23:59:59");
                dpED_3.Value = DateTime.Now;
                this.WindowState = FormWindowState.Maximized;
                cbxValid_O.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// After getCurrentPageInterfaceInfo runs, the insurance and clearing types are reloaded
        /// using GlobalVariables.interfaceDr, so the lists follow whatever value that call leaves
        /// there.
        /// </summary>
        private void cbxInterface_SelectedValueChanged(object sender, EventArgs e)
        {
            cbxSetter.getCurrentPageInterfaceInfo(this.cbxInterface);
            cbxSetter.setCbxDictionaryDataSource(GlobalVariables.interfaceDr.ToString(), "insutype", cbxInsuType);
            cbxSetter.setCbxDictionaryDataSource(GlobalVariables.interfaceDr.ToString(), "clr_type", cbxClrType);
        }
        /// <summary>
        /// The second tab's counterpart, reloading clearing type and clearing way in the same
        /// order.
        /// </summary>
        private void cbInterface_2_SelectedValueChanged(object sender, EventArgs e)
        {
            cbxSetter.getCurrentPageInterfaceInfo(this.cbInterface_2);
            cbxSetter.setCbxDictionaryDataSource(GlobalVariables.interfaceDr.ToString(), "clr_type", cbClrType_2);
            cbxSetter.setCbxDictionaryDataSource(GlobalVariables.interfaceDr.ToString(), "clr_way", cbClrWay_2);
        }

        /// <summary>
        /// Shows the outcome of Check_Single, with its error text appended on failure.
        /// </summary>
        private void tsmCheck_Single_Click(object sender, EventArgs e)
        {
            string error = "";
            if (Check_Single(out error) != 0)
            {
                MessageBox.Show("对总账失败：" + error);
                return;
            }
            else
            {
                MessageBox.Show("对总账成功");
                return;
            }
        }

        /// <summary>
        /// This returns 0 when the centre reports matching totals and -1 otherwise, with the reason
        /// in error. It reads the current row of the summary grid, so a summary must have been
        /// queried and a row selected first; otherwise -1 is returned with a prompt.
        /// </summary>
        private int Check_Single(out string error)
        {
            error = "";
            DataTable dtSetlSummary = (DataTable)dgvSettlSummary.DataSource;
            if (this.dgvSettlSummary.CurrentRow == null || !dtSetlSummary.Columns.Contains("insutype") || !dtSetlSummary.Columns.Contains("clr_type") || !dtSetlSummary.Columns.Contains("setl_optins"))
            {
                error = "请先勾选险种、清算类别、清算机构查询汇总结算信息，并选中一条记录！";
                return -1;
            }
            // The row is found through the bound DataRowView rather than the grid index, so the
            // right table row is used even if the grid has been sorted.
            int rowIndex = dtSetlSummary.Rows.IndexOf(((DataRowView)this.dgvSettlSummary.CurrentRow.DataBoundItem).Row);

            // 组织称参数
            dynamic joSummary = new JObject();
            // These columns exist only if the matching grouping options were checked when the
            // summary was queried; without them the check above has already returned.
            joSummary.insutype = dtSetlSummary.Rows[rowIndex]["insutype"].ToString();
            joSummary.clr_type = dtSetlSummary.Rows[rowIndex]["clr_type"].ToString();
            joSummary.setl_optins = dtSetlSummary.Rows[rowIndex]["setl_optins"].ToString();
            // Only the medical fee total, fund pay, account pay and settlement count are sent; the
            // summary's cash_payamt column is not.
            joSummary.medfee_sumamt = dtSetlSummary.Rows[rowIndex]["medfee_sumamt"].ToString();
            joSummary.fund_pay_sumamt = dtSetlSummary.Rows[rowIndex]["fund_pay_sumamt"].ToString();
            joSummary.acct_pay = dtSetlSummary.Rows[rowIndex]["acct_pay"].ToString();
            joSummary.fixmedins_setl_cnt = dtSetlSummary.Rows[rowIndex]["fixmedins_setl_cnt"].ToString();
            // The statement period is read from dpST and dpED when the check runs, not when the
            // summary was queried, so the dates should stay unchanged between the two for the
            // totals to correspond.
            joSummary.stmt_begndate = this.dpST.Value.ToString("yyyy-MM-dd HH:mm:ss");
            joSummary.stmt_enddate = this.dpED.Value.ToString("yyyy-MM-dd HH:mm:ss");
            JObject jo = new JObject();
            jo.Add("data", joSummary);

            // A sign-in is done before every 3201 call.
            CenterBusiness cb = new CenterBusiness();
            JObject joInput;
            cb.SignIn(out joInput);

            // parse output
            InvokeHelper ivkHelper = new InvokeHelper();
            // A failed centre return envelope exits with the error text filled in by
            // parseCenterReturnJson.
            JObject joRtn = ivkHelper.InvokeCenterService("3201", jo.ToString());
            if (JsonHelper.parseCenterReturnJson(joRtn, out error) != 0)
                return -1;

            // Only a stmt_rslt of "0" counts as a match; any other value returns -1 with
            // stmt_rslt_dscr as the error.
            if (JsonHelper.getJsonValue(joRtn, "output.stmtinfo.stmt_rslt") != "0")
            {
                error = JsonHelper.getJsonValue(joRtn, "output.stmtinfo.stmt_rslt_dscr"); ;
                return -1;
            }
            return 0;
        }
    }
}
