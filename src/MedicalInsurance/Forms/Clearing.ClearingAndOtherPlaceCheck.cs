/*
 * Builds settlement requests from the row selected in one of two bound grids, sends them to the
 * central service, and reports success as 0 or failure as -1 with a message in error.
 * Clearing_Single sends a summary row for the picked date range. Only if the center accepts it
 * does it write a local clearing record through the business service, using the application ID the
 * center returns. OthPlcCheck_Single sends one settled record from the other-place grid. It treats
 * the call as failed unless the first result item's success flag is "0". Both methods run in the
 * same order: read the selected row, sign in, call the center, then parse the reply.
 */
using MedicalInsurance.Common;
using MedicalInsurance.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System;
using System.Data;
using System.Windows.Forms;
using MedicalInsurance.Business;

namespace MedicalInsurance.Forms
{
    public partial class Clearing : Form
    {
        /// <summary>
        /// Returns 0 only when both the center call and the local record insert succeed. Otherwise
        /// it returns -1 with error set by whichever step failed.
        /// </summary>
        private int Clearing_Single(out string error)
        {
            error = "";

            // Assumes the grid is bound to a DataTable and that each grid row's bound item is a
            // DataRowView of that table.
            DataTable dt = (DataTable)this.dgvClearingSum.DataSource;
            // Without a selected row an error is returned. The row is found in the table through the
            // grid row's bound item, so it holds also when the grid is sorted.
            if (this.dgvClearingSum.CurrentRow == null)
            {
                error = "请先查询并选中一条记录！";
                return -1;
            }
            int index = dt.Rows.IndexOf(((DataRowView)this.dgvClearingSum.CurrentRow.DataBoundItem).Row);

            // Every value is taken through ToString, so a DBNull cell is sent as an empty string.
            dynamic jo = new JObject();
            //清算类别
            jo.clr_type = dt.Rows[index]["clr_type"].ToString();
            //清算方式
            jo.clr_way = dt.Rows[index]["clr_way"].ToString();
            //清算经办年月
            jo.setlym = this.dpST_2.Value.ToString("yyyyMM");
            //医疗总费用
            jo.med_sumfee = dt.Rows[index]["med_sumfee"].ToString();
            jo.medfee_sumamt = dt.Rows[index]["medfee_sumamt"].ToString();
            //基金申请金额
            jo.fund_appy_sum = dt.Rows[index]["fund_appy_sum"].ToString();
            //个人账户支付
            jo.acct_pay = dt.Rows[index]["acct_pay"].ToString();
            //现金支付
            jo.cash_payamt = dt.Rows[index]["cash_payamt"].ToString();
            //清算笔数
            jo.psntime = dt.Rows[index]["psntime"].ToString();
            //开始时间
            jo.begndate = this.dpST_2.Value.ToString("yyyy-MM-dd");
            //结束时间
            jo.enddate = this.dpED_2.Value.ToString("yyyy-MM-dd");

            // The request wraps a single object under data, not an array as the other-place
            // request does.
            JObject joinput = new JObject();
            joinput.Add("data", jo);

            CenterBusiness centerBus = new CenterBusiness();
            JObject signInResult;
            // Sign-in has to come before the center call. Its result is not checked here.
            centerBus.SignIn(out signInResult);

            InvokeHelper invoker = new InvokeHelper();
            JObject jsonout = invoker.InvokeCenterService("3203", joinput.ToString());
            // A nonzero parse result stops here, so no local record is written for a request the
            // center rejected.
            int result = JsonHelper.parseCenterReturnJson(jsonout, out error);
            if (result != 0)
            {
                return -1;
            }

            //插入清算记录
            JObject jsonParams = new JObject();
            jsonParams.Add("HospitalDr", GlobalVariables.hospitalDr);
            jsonParams.Add("InterfaceDr", GlobalVariables.interfaceDr);
            // The application ID from the center reply links the local record to the center's
            // clearing application.
            jsonParams.Add("ApplyID", JsonHelper.getJsonValue(jsonout, "output.result.clr_appy_evt_id"));
            jsonParams.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            jsonParams.Add("ClrWay", dt.Rows[index]["clr_way"].ToString());
            jsonParams.Add("ClrType", dt.Rows[index]["clr_type"].ToString());
            jsonParams.Add("ClearYearMonth", this.dpST_2.Value.ToString("yyyyMM"));
            jsonParams.Add("PersonTime", dt.Rows[index]["psntime"].ToString());
            jsonParams.Add("Sumamt", dt.Rows[index]["med_sumfee"].ToString());
            jsonParams.Add("MedAcceptSumamt", dt.Rows[index]["med_sumfee"].ToString());
            jsonParams.Add("FundPay", dt.Rows[index]["fund_appy_sum"].ToString());
            jsonParams.Add("CashPay", dt.Rows[index]["cash_payamt"].ToString());
            jsonParams.Add("AccountPay", dt.Rows[index]["acct_pay"].ToString());
            // The picked dates are widened to whole-day bounds, so both end days are fully
            // covered.
            jsonParams.Add("Begndate", this.dpST_2.Value.ToString("yyyy-MM-dd 00:00:00"));
            jsonParams.Add("Enddate", this.dpED_2.Value.ToString("yyyy-MM-dd 23:59:59"));
            jsonParams.Add("OthPlcFlag", 0);
            jsonParams.Add("ValidFlag", 1);
            jsonParams.Add("Operator", "0");

            // The business call takes its rows as a params array, and here it holds exactly one
            // record.
            JArray jaritems = new JArray();
            jaritems.Add(jsonParams);

            JObject jobject = new JObject();
            jobject.Add("params", jaritems);
            jobject.Add("updateUserID", "0");
            jobject.Add("HospitalDr", GlobalVariables.hospitalDr);
            jobject.Add("InterfaceDr", GlobalVariables.interfaceDr);
            jobject.Add("code", "09010067");

            invoker = new InvokeHelper();
            jsonout = invoker.invokeInsuService(jobject.ToString(), "插入清算记录");
            // The local insert runs after the center has accepted the request. If it fails, the
            // method returns -1 even though the center call succeeded.
            result = JsonHelper.parseBusinessJson(jsonout, out error);
            if (result != 0)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// 异地转往后处理，成都直接调用接口即可
        /// </summary>
        private int OthPlcCheck_Single (out string error)
        {
             error = "";
            DataTable dt = (DataTable)this.dgvOthCheck.DataSource;
            if (this.dgvOthCheck.CurrentRow == null)
            {
                error = "请先查询并选中一条记录！";
                return -1;
            }
            int index = dt.Rows.IndexOf(((DataRowView)this.dgvOthCheck.CurrentRow.DataBoundItem).Row);
            // This overwrites the global insured-area value with the selected row's area before
            // the center call, and the value stays set after the method returns.
            GlobalVariables.patientAreaCode = dt.Rows[index]["insuplc_admdvs"].ToString();

            dynamic PlcCheckOther = new JObject();

            PlcCheckOther.psn_no = dt.Rows[index]["PersonnelNO"].ToString();

            // BillType scales the amounts by its value. For example, BillType -1 with Sumamt
            // 120.50 gives medfee_sumamt -120.50. int.Parse throws on an empty or non-integer
            // cell.
            int BillType = int.Parse(dt.Rows[index]["BillType"].ToString());
            PlcCheckOther.medfee_sumamt = BillType * Convert.ToDecimal(dt.Rows[index]["Sumamt"].ToString());
            // This is fund plus account, scaled by BillType. For example, fund 80 and account 20
            // with BillType 1 give 100.
            PlcCheckOther.optins_pay_sumamt = BillType * (Convert.ToDecimal(dt.Rows[index]["FundPaySumamt"].ToString()) + Convert.ToDecimal(dt.Rows[index]["AccountPaySumamt"].ToString()));
            // SettlementTime is parsed and rewritten as a 14-digit timestamp. An unparsable value
            // throws here.
            PlcCheckOther.mdtrt_setl_time = Convert.ToDateTime(dt.Rows[index]["SettlementTime"].ToString()).ToString("yyyyMMddHHmmss");
            PlcCheckOther.trns_type = dt.Rows[index]["BillType"].ToString();
            PlcCheckOther.mdtrt_id = dt.Rows[index]["MdtrtID"].ToString();
            PlcCheckOther.setl_id = dt.Rows[index]["SettlementID"].ToString();

            JArray jsonarray = new JArray();

            jsonarray.Add(PlcCheckOther);

            JObject jsoninput = new JObject();
            jsoninput.Add("data", jsonarray);

            CenterBusiness centerBus = new CenterBusiness();
            JObject signInResult;
            centerBus.SignIn(out signInResult);

            InvokeHelper invoker = new InvokeHelper();
            JObject jsonout = invoker.InvokeCenterService("S3501", jsoninput.ToString());

            // The reply is checked at two levels: the envelope result first, and then the first
            // result item's succ_flag, whose prmmsg becomes the error when the flag is not "0".
            int result = JsonHelper.parseCenterReturnJson(jsonout, out error);
            if (result != 0)
            {
                return -1;
            }
            if (JsonHelper.getJsonValue(jsonout, "output.result[0].succ_flag") != "0")
            {
                error = JsonHelper.getJsonValue(jsonout, "output.result[0].prmmsg");
                return -1;
            }
            return 0;
        }
    }
}
