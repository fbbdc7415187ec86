/*
 * Implements clearing actions of the Clearing form: submitting an other-place clearing for the
 * selected summary row, cancelling a stored clearing, and loading historical settlement records
 * into a grid. Each clearing method reads the current grid row, calls SignIn on CenterBusiness,
 * sends a "data" object to the center service, checks the reply with parseCenterReturnJson, and
 * then inserts or updates the local clearing record through invokeInsuService with code 09010067,
 * checked by parseBusinessJson. The center call always comes first, so a center failure stops
 * before any local write. A local write failure is reported only after the center call has already
 * succeeded. Every method returns 0 on success, or -1 with a message in error.
 */
using MedicalInsurance.Business;
using MedicalInsurance.Common;
using MedicalInsurance.FormSetter;
using MedicalInsurance.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace MedicalInsurance.Forms
{
    public partial class Clearing : Form
    {
        private int OthPlcClearing_Single(out string error)
        {
            // Runs before the row check, so the interface selection is read even when the method
            // then returns early for lack of a row.
            cbxSetter.getCurrentPageInterfaceInfo(cbInterface_2);
            // An empty box leaves patientAreaCode at whatever value the global already held.
            if (tbInsuPlc.Text != "")
                GlobalVariables.patientAreaCode = this.tbInsuPlc.Text;
            error = "";
           
            // The cast assumes the grid is bound directly to a DataTable; any other source type
            // throws here.
            DataTable table1 = (DataTable)this.dgvClearingSum.DataSource;
            if (this.dgvClearingSum.CurrentRow == null)
            {
                error = "请先查询并选中一条记录！";
                return -1;
            }
            // Maps the grid's current row back to its DataTable index through the bound
            // DataRowView. The index therefore refers to the table row, not to the grid position,
            // and stays correct after the grid is sorted.
            int currRow = table1.Rows.IndexOf(((DataRowView)this.dgvClearingSum.CurrentRow.DataBoundItem).Row);
            dynamic clearingParam = new JObject();
            clearingParam.clr_type = table1.Rows[currRow]["clr_type"].ToString();//清算类别
            clearingParam.mon_setl_cnt = table1.Rows[currRow]["psntime"].ToString();//月度结算人次
            // The payment total is the fund amount plus the account amount, for example 1200.50 +
            // 300.00 = 1500.50. An empty or non-numeric cell makes Convert.ToDecimal throw, and
            // this method does not catch it.
            clearingParam.optins_pay_sumamt = Convert.ToDecimal(table1.Rows[currRow]["fund_appy_sum"].ToString())
                                         + Convert.ToDecimal(table1.Rows[currRow]["acct_pay"].ToString());
            clearingParam.medfee_sumamt = table1.Rows[currRow]["medfee_sumamt"].ToString();//医疗总费用
            // The center receives date-only values, while the local record below widens the same
            // dates to 00:00:00 and 23:59:59.
            clearingParam.begndate = dpST_2.Value.ToString("yyyy-MM-dd");//结算开始日期
            clearingParam.enddate = dpED_2.Value.ToString("yyyy-MM-dd");//结算结束日期
            var Params = new JObject();
            Params.Add("data", clearingParam);
            CenterBusiness centerBus = new CenterBusiness();
            JObject output;
            // Neither the return value nor the output of SignIn is inspected; the center request
            // is sent either way.
            centerBus.SignIn(out output);
            InvokeHelper helper = new InvokeHelper();

            // resultParse is kept after the check because the local record takes ApplyID and
            // ClearYearMonth from this reply.
            JObject resultParse = helper.InvokeCenterService("S3203", Params.ToString()) ;
            if (JsonHelper.parseCenterReturnJson(resultParse, out error) != 0)
            {
                return -1;
            }

            //写入数据库
            JObject newClearing = new JObject();
            newClearing.Add("HospitalDr", GlobalVariables.hospitalDr);
            newClearing.Add("InterfaceDr", GlobalVariables.interfaceDr);
            // The center's mon_setl_eid is stored as ApplyID and its data_ym as ClearYearMonth.
            // The cancel methods later read these two columns back to build their requests.
            newClearing.Add("ApplyID", JsonHelper.getJsonValue(resultParse, "output.result.mon_setl_eid"));
            newClearing.Add("OccurTime",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            newClearing.Add("ClrWay", table1.Rows[currRow]["clr_way"].ToString());
            newClearing.Add("ClrType", table1.Rows[currRow]["clr_type"].ToString());
            newClearing.Add("ClearYearMonth", JsonHelper.getJsonValue(resultParse, "output.result.data_ym"));
            newClearing.Add("PersonTime", table1.Rows[currRow]["psntime"].ToString());
            // Sumamt and MedAcceptSumamt are both filled from the med_sumfee column.
            newClearing.Add("Sumamt", table1.Rows[currRow]["med_sumfee"].ToString());
            newClearing.Add("MedAcceptSumamt", table1.Rows[currRow]["med_sumfee"].ToString());
            newClearing.Add("FundPay", table1.Rows[currRow]["fund_appy_sum"].ToString());
            newClearing.Add("CashPay", table1.Rows[currRow]["cash_payamt"].ToString());
            newClearing.Add("AccountPay", table1.Rows[currRow]["acct_pay"].ToString());
            newClearing.Add("Begndate", dpST_2.Value.ToString("yyyy-MM-dd 00:00:00"));
            newClearing.Add("Enddate", dpED_2.Value.ToString("yyyy-MM-dd 23:59:59"));
            // ValidFlag 1 marks the record as active. Cancelling rewrites it to -1, and the
            // history query can filter on either value.
            newClearing.Add("OthPlcFlag", 1);
            newClearing.Add("ValidFlag", 1);
            newClearing.Add("Operator", "0");
            JArray ja = new JArray();
            ja.Add(newClearing);
            JObject joRequest = new JObject();
            joRequest.Add("params",ja);
            joRequest.Add("updateUserID","0");
            joRequest.Add("HospitalDr", GlobalVariables.hospitalDr);
            joRequest.Add("InterfaceDr", GlobalVariables.interfaceDr);
            // The cancel methods send the same code with a smaller record, so this code serves
            // both insert and update.
            joRequest.Add("code","09010067");
            helper = new InvokeHelper();
            resultParse = helper.invokeInsuService(joRequest.ToString(),"插入清算记录");
            if (JsonHelper.parseBusinessJson(resultParse, out error) != 0)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Cancels the clearing selected in dgvClearingData by its stored ApplyID, using center
        /// service 3204 with only the ApplyID, then marks the local record invalid.
        /// </summary>
        private int CancleClearing_Single(out string error)
        {
            error = "";
            DataTable table1 = (DataTable)this.dgvClearingData.DataSource;
            if (this.dgvClearingData.CurrentRow == null)
            {
                error = "请先查询并选中一条记录！";
                return -1;
            }
            int currRow = table1.Rows.IndexOf(((DataRowView)this.dgvClearingData.CurrentRow.DataBoundItem).Row);
            dynamic clearingTemp = new JObject();
            // ApplyID holds the identifier saved at insert time, and it is the only field the
            // center request carries.
            clearingTemp.clr_appy_evt_id = table1.Rows[currRow]["ApplyID"].ToString();
            var Params = new JObject();
            Params.Add("data", clearingTemp);
            CenterBusiness centerBus = new CenterBusiness();
            JObject output;
            centerBus.SignIn(out output);
            InvokeHelper helper = new InvokeHelper();

            JObject resultParse = helper.InvokeCenterService("3204", Params.ToString());
            if (JsonHelper.parseCenterReturnJson(resultParse, out error) != 0)
            {
                return -1;
            }

            //写入数据库
            JObject newClearing = new JObject();
            newClearing.Add("HospitalDr", GlobalVariables.hospitalDr);
            newClearing.Add("InterfaceDr", GlobalVariables.interfaceDr);
            newClearing.Add("ApplyID", table1.Rows[currRow]["ApplyID"].ToString());
            newClearing.Add("ClrType", table1.Rows[currRow]["ClrType"].ToString());
            // ValidFlag -1 marks the record as cancelled. ApplyID and ClrType identify which
            // stored record the update applies to.
            newClearing.Add("ValidFlag", -1);
            newClearing.Add("updateUserID", "0");

            JArray ja = new JArray();
            ja.Add(newClearing);
            JObject joRequest = new JObject();
            joRequest.Add("params", ja);
            joRequest.Add("updateUserID", "0");
            joRequest.Add("HospitalDr", GlobalVariables.hospitalDr);
            joRequest.Add("InterfaceDr", GlobalVariables.interfaceDr);
            joRequest.Add("code", "09010067");
            helper = new InvokeHelper();
            resultParse = helper.invokeInsuService(joRequest.ToString(), "更新清算记录");
            if (JsonHelper.parseBusinessJson(resultParse, out error) != 0)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Same flow as CancleClearing_Single, but it calls S3204 and also sends the clearing
        /// year-month.
        /// </summary>
        private int CancleOthPlcClearing_Single(out string error)
        {
            error = "";
            DataTable table1 = (DataTable)this.dgvClearingData.DataSource;
            if (this.dgvClearingData.CurrentRow == null)
            {
                error = "请先查询并选中一条记录！";
                return -1;
            }
            int currRow = table1.Rows.IndexOf(((DataRowView)this.dgvClearingData.CurrentRow.DataBoundItem).Row);
            dynamic clearingTemp = new JObject();
            clearingTemp.clr_appy_evt_id = table1.Rows[currRow]["ApplyID"].ToString();
            // ClearYearMonth is the data_ym value written by OthPlcClearing_Single.
            clearingTemp.data_ym = table1.Rows[currRow]["ClearYearMonth"].ToString();
            var Params = new JObject();
            Params.Add("data", clearingTemp);
            CenterBusiness centerBus = new CenterBusiness();
            JObject output;
            centerBus.SignIn(out output);
            InvokeHelper helper = new InvokeHelper();

            JObject resultParse = helper.InvokeCenterService("S3204", Params.ToString());
            if (JsonHelper.parseCenterReturnJson(resultParse, out error) != 0)
            {
                return -1;
            }

            //写入数据库
            JObject newClearing = new JObject();
            newClearing.Add("HospitalDr", GlobalVariables.hospitalDr);
            newClearing.Add("InterfaceDr", GlobalVariables.interfaceDr);
            newClearing.Add("ApplyID", table1.Rows[currRow]["ApplyID"].ToString());
            newClearing.Add("ClrType", table1.Rows[currRow]["ClrType"].ToString());
            newClearing.Add("ValidFlag", -1);
            newClearing.Add("updateUserID", "0");

            JArray ja = new JArray();
            ja.Add(newClearing);
            JObject joRequest = new JObject();
            joRequest.Add("params", ja);
            joRequest.Add("updateUserID", "0");
            joRequest.Add("HospitalDr", GlobalVariables.hospitalDr);
            joRequest.Add("InterfaceDr", GlobalVariables.interfaceDr);
            joRequest.Add("code", "09010067");
            helper = new InvokeHelper();
            resultParse = helper.invokeInsuService(joRequest.ToString(), "更新清算记录");
            if (JsonHelper.parseBusinessJson(resultParse, out error) != 0)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Builds a SQL query over MedInsu_Tables.Settlement from the hospital, the date range, the
        /// validity choice and the group filters checked on the selected summary row. It runs the
        /// query through service 09010059 and binds the rows to dgvHisSettlRec.
        /// </summary>
        private int queryHisSettlementInfo(out string error)
        {
            GridViewSetter gridViewSetter = new GridViewSetter();
            gridViewSetter.SetHeaderTextOfHisSettlRec(dgvHisSettlRec);
            error = "";
            try
            {
                // HospitalDr comes from the row selected in cbxInterface. A SelectedIndex of -1
                // throws, and the catch below reports it.
                DataTable table = (DataTable)this.cbxInterface.DataSource;
                int row = this.cbxInterface.SelectedIndex;

                string groupConditionsql = " ";

                DataTable table1 = (DataTable)this.dgvSettlSummary.DataSource;
                // With no current row in dgvSettlSummary, this throws a NullReferenceException,
                // which the catch turns into -1 with the method name prefixed.
                int currRow = table1.Rows.IndexOf(((DataRowView)this.dgvSettlSummary.CurrentRow.DataBoundItem).Row);
                // Each checked group item adds one equality filter taken from the summary row. For
                // example, with items 1 and 2 checked and values A and B, the result is " and
                // InsuranceType ='A' and ClearingType ='B'".
                if (cbgGroupSet.GetItemCheckState(0))
                {
                    // Replace doubles any single quote, so a value containing ' stays inside the
                    // quoted SQL literal.
                    groupConditionsql += " and  Interface_Dr ='" + table1.Rows[currRow]["Interface_dr"].ToString().Replace("'", "''") + "'";
                }
                if(cbgGroupSet.GetItemCheckState(1))
                {
                    groupConditionsql += " and  InsuranceType ='" + table1.Rows[currRow]["insutype"].ToString().Replace("'", "''") + "'";
                }
                if (cbgGroupSet.GetItemCheckState(2))
                {
                    groupConditionsql += " and  ClearingType ='" + table1.Rows[currRow]["clr_type"].ToString().Replace("'", "''") + "'";
                }
                if (cbgGroupSet.GetItemCheckState(3))
                {
                    groupConditionsql += " and  ClearingOrgan ='" + table1.Rows[currRow]["setl_optins"].ToString().Replace("'", "''") + "'";
                }
                if (cbgGroupSet.GetItemCheckState(4))
                {
                    groupConditionsql += " and  BillType ='" + table1.Rows[currRow]["BillType"].ToString().Replace("'", "''") + "'";
                }

                string excuteSql = "select *  FROM  MedInsu_Tables.Settlement WHERE Hosp_Dr=" + table.Rows[row]["HospitalDr"].ToString();
                // The picker's Text is used, so the comparison string follows the picker's display
                // format.
                excuteSql = excuteSql + " and OccurTime>='" + this.dpST.Text.Replace("'", "''") + "'";
                excuteSql = excuteSql + " and OccurTime<='" + this.dpED.Text.Replace("'", "''") + "'";
                // Index 0 applies no validity filter, index 1 keeps ValidFlag 1, and any other
                // index keeps ValidFlag -1.
                if (this.cbxValid.SelectedIndex != 0)
                {
                    if (this.cbxValid.SelectedIndex == 1)
                    {
                        excuteSql += " and ValidFlag =1";
                    }
                    else
                        excuteSql += " and ValidFlag =-1";
                }
                // With interfaceDr 1, rows are limited to two insuplc_admdvs codes.
                if (GlobalVariables.interfaceDr == 1)
                {
                    excuteSql += " and (insuplc_admdvs='519900' or insuplc_admdvs='510000')";
                }

                // The group filters are appended after all other conditions. Each begins with "
                // and", so the order does not change the result.
                excuteSql += groupConditionsql;

                dynamic Params = new JObject();
                Params.sqlStr = excuteSql;
                var jarr = new JArray();
                jarr.Add(Params);

                var jObj = new JObject();
                jObj.Add("params", jarr);
                jObj.Add("code", "09010059");
                InvokeHelper helper = new InvokeHelper();
                JObject joResult = helper.invokeInsuService(jObj.ToString(), "查询结算信息");

                // A missing or non-array result.data makes this parse throw, and the catch turns
                // that into -1.
                JArray arrayClrSet = JArray.Parse(JsonHelper.getJsonValue(joResult, "result.data"));
                DataTable dt = (DataTable)JsonConvert.DeserializeObject(JsonHelper.getJsonValue(joResult, "result.data"), (typeof(DataTable)));
                // Binding replaces the grid's previous contents. The header text was set at the
                // start of the method, before this binding.
                dgvHisSettlRec.DataSource = dt;
                return 0;
            }
            catch (Exception ex)
            {
                error = "queryHisSettlementInfo:" + ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// Loads the history records, then runs CheckDetail_Single whether or not the query
        /// succeeded. Each failure shows its own message box.
        /// </summary>
        private void tsmCheckDetail_Single_Click(object sender, EventArgs e)
        {
            string error = "";
            if (queryHisSettlementInfo(out error) != 0)
            {
                MessageBox.Show(error);
            }

            if (CheckDetail_Single(out error) != 0)
            {
                MessageBox.Show(error);
            }
        }

        /// <summary>
        /// Loads only the history records and shows any error in a message box.
        /// </summary>
        private void tsmHisRecord_Click(object sender, EventArgs e)
        {
            string error = "";
            if (queryHisSettlementInfo(out error) != 0)
            {
                MessageBox.Show(error);
            }
        }
    }
}
