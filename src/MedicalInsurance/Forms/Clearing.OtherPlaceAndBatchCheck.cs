/*
 * Queries settlements through the insurance service, reconciles them one row at a time or in a
 * batch, and logs failures for review. The query button builds an SQL string, sends it under code
 * 09010059 through InvokeHelper, and binds the returned table to dgvOthCheck. The batch checks
 * then read that grid, and btnBatchCheck reads dgvSettlSummary, so a grid must be filled before
 * its batch runs. Each batch makes every row current in turn before checking it and appends a line
 * to a rich text log for each failure.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using MedicalInsurance.Helper;

namespace MedicalInsurance.Forms
{
    /// <summary>
    /// 清算自动操作页面
    /// </summary>
    public partial class Clearing : Form
    {
        #region 清算对账
        /// <summary>
        /// 日期提前一个月
        /// </summary>
        private void btnReduceMonth_Click(object sender, EventArgs e)
        {
            dpST_2.Value = dpST_2.Value.AddMonths(-1);
            // The end becomes one minute before the first day of the next month, keeping the
            // start's time of day. A start moved back to the 15th at midnight gives an end of
            // 23:59 on that month's last day.
            dpED_2.Value = dpST_2.Value.AddDays(1 - dpST_2.Value.Day).AddMonths(1).AddMinutes(-1);
        }


        private void uiButton3_Click(object sender, EventArgs e)
        {
           
                // Keeps rows for Hosp_Dr 55 and interface 1 whose insured region is neither of the
                // two excluded codes. The time bounds are the pickers' text, compared as quoted
                // strings.
                string sql = "SELECT * ";
                sql += " FROM  MedInsu_Tables.Settlement WHERE Hosp_Dr=55";
                sql += " and OccurTime>'" + EscapeSqlValue(dpST_O.Text) + "'";
                sql += " and OccurTime<'" + EscapeSqlValue(dpED_O.Text) + "'";
                sql += " and interface_dr =1";
                sql += " and (insuplc_admdvs<>'519900' and insuplc_admdvs<>'510000')";
                // A blank clearing-type box adds no filter; otherwise the filter uses the selected
                // value, not the shown text.
                if (cbxClrType_O.Text != "")
                {
                    sql += " and ClearingType ='" + EscapeSqlValue(cbxClrType_O.SelectedValue) + "'";
                }
                // Index 0 leaves ValidFlag unfiltered, index 1 keeps flag 1, and any other index
                // keeps flag -1.
                if (cbxValid_O.SelectedIndex != 0)
                {
                    if( cbxValid_O.SelectedIndex == 1)
                    {
                        sql += " and ValidFlag =1";
                    }
                    else  sql += " and ValidFlag =-1";
                }
                // Builds the request {"params":[{"sqlStr":sql}],"code":"09010059"}.
                JObject jo_P1 = new JObject();//参数
                jo_P1.Add("sqlStr", sql);
                JArray ja_params = new JArray();//参数列表
                ja_params.Add(jo_P1);
                JObject jo_requestParam = new JObject();//请求参数
                jo_requestParam.Add("params", ja_params);
                jo_requestParam.Add("code", "09010059");
                //接收中心返回的结果集
                InvokeHelper myHelper = new InvokeHelper();
                JObject jo_result = myHelper.invokeInsuService(jo_requestParam.ToString(), "查询结算信息");
                // The rows come from result.data and are turned into a DataTable so the batch can
                // cast the grid's DataSource back to one.
                var dtOthCheck = JsonConvert.DeserializeObject(jo_result["result"]["data"].ToString(), typeof(DataTable));
                dgvOthCheck.DataSource = dtOthCheck;
            
        }



        private void tsmOthPlcCheck_Click(object sender, EventArgs e)
        {
            string msg = "";
            // A return code of 0 means success; any other code shows the message that came back.
            var returnCode= OthPlcCheck_Single(out msg);
            if (returnCode != 0)
                MessageBox.Show("对账失败：" + msg);
            else
                MessageBox.Show("对账成功");

        }
        #endregion

        #region 清算操作
        
        /// <summary>
        /// 日期推后一天
        /// </summary>
        private void uiSymbolButton2_Click(object sender, EventArgs e)
        {
            // Both ends shift by a day, so the width of the range stays the same.
            dpST_O.Value =dpST_O.Value.AddDays(1);
            dpED_O.Value = dpED_O.Value.AddDays(1);
        }

        /// <summary>
        /// 子对象位置
        /// </summary>
        private ArrayList getIndexArray(string inputStr, string findStr)
        {
            // Collects the start of each non-overlapping match. Searching resumes after the end of
            // each match, so finding "aXa" in "aXaXa" gives only [0].
            ArrayList alIndex = new ArrayList();
            for (int i = 0; i < inputStr.Length; )
            {
                int j = inputStr.IndexOf(findStr, i);
                if (j >= 0)
                {
                    alIndex.Add(j);
                    i = j + findStr.Length;
                }
                else
                {
                    break;
                }
            }
            return alIndex;
        }
        /// <summary>
        /// 批量手动对账（滚动表格）
        /// </summary>
        private void batchOtherPlcCheck()
        {
            // Until the query button has filled the grid there is no table, and nothing to check.
            var tb = (DataTable)dgvOthCheck.DataSource;
            if (tb == null)
                return;
            var msg = "";
            int LoseLineCount = 0;
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                // The row is made current before the single check runs on it.
                dgvOthCheck.CurrentCell = dgvOthCheck.Rows[i].Cells[0];
                //手动对账执行
                if (OthPlcCheck_Single(out msg) != 0)
                {
                    string str = "【当前人员】：";
                    // Reads the underlying DataRow, because the column values are needed by name.
                    DataRow row = ((DataRowView)dgvOthCheck.Rows[i].DataBoundItem).Row;
                    string str1 = str + row["PatientName"].ToString() + "，结算编号：" + row["SettlementID"].ToString() + "，清算类别：" + row["ClearingType"].ToString()+ "，就诊类别(1门诊2住院)：" + row["admType"].ToString() ;
                    rtbOthCheckResultRecord.AppendText(str1 + ";对账失败：" + msg + "\r\n");
                    LoseLineCount += 1;
                }
            }
            if (LoseLineCount == 0)
            {
                rtbOthCheckResultRecord.AppendText("当前所有人员对账成功！\r\n");
            }
            else
            {
                string strKey= "【当前人员】";
                // Searches the whole log, so markers left by earlier runs are found and coloured
                // again too.
                var alIndex = getIndexArray(rtbOthCheckResultRecord.Text, strKey);

                //修改找到子对象的字体颜色、样式
                for (int i = 0; i < alIndex.Count; i++)
                {
                    int x = (int)alIndex[i];
                    rtbOthCheckResultRecord.Select(x, strKey.Length);
                    rtbOthCheckResultRecord.SelectionColor = System.Drawing.Color.Red;//颜色
                    System.Drawing.Font f = rtbOthCheckResultRecord.SelectionFont;
                    // Builds a new Font from the current one with Bold added, keeping its other
                    // style flags.
                    System.Drawing.Font fNew = new System.Drawing.Font(f, f.Style | System.Drawing.FontStyle.Bold);
                    rtbOthCheckResultRecord.SelectionFont = fNew;//黑体

                }
            }

        }

        /// <summary>
        /// 批量手动对账（滚动表格）--启动线程
        /// </summary>
        private void uiButton2_Click(object sender, EventArgs e)
        {
            Action act = new Action(batchOtherPlcCheck);
            // The batch runs after this click on the form's own thread, because it moves the grid's
            // current cell and writes to the log box.
            this.BeginInvoke(act);
        }

        /// <summary>
        /// 手动提交
        /// </summary>
        private void tsmHandCheck_Click(object sender, EventArgs e)
        {
            //日志信息转化为JObject
            JObject jo_logInfo = JObject.Parse(rtbCheckDetailLog.Text);
            //事项执行
            InvokeHelper myHelper = new InvokeHelper();
            // Sends the edited log content to the center as trade 3201.
            JObject jo_result = myHelper.InvokeCenterService("3201", jo_logInfo.ToString());
        }
        #endregion

        /// <summary>
        /// 批量对总账
        /// </summary>
        private void btnBatchCheck_Click(object sender, EventArgs e)
        {
            // false selects the total-ledger check.
            batchCheck(false);
        }

        /// <summary>
        /// 批量对总账或对明细账（滚动表格），失败的汇总记入对账日志
        /// </summary>
        private void batchCheck(bool detail)
        {
            var tb = (DataTable)dgvSettlSummary.DataSource;
            if (tb == null)
                return;
            var msg = "";
            // The same label names the check in each failure line and in the success line.
            string checkName = detail ? "对明细账" : "对总账";
            int LoseLineCount = 0;
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                dgvSettlSummary.CurrentCell = dgvSettlSummary.Rows[i].Cells[0];
                // The detail check first runs queryHisSettlementInfo. CheckDetail_Single runs only
                // if that returns 0, and msg holds the message from whichever call failed.
                if (detail ? queryHisSettlementInfo(out msg) != 0 || CheckDetail_Single(out msg) != 0 : Check_Single(out msg) != 0)
                {
                    DataRow row = ((DataRowView)dgvSettlSummary.Rows[i].DataBoundItem).Row;
                    // A grouping option left unchecked at the query leaves its column out of the summary.
                    string str1 = "【当前汇总】：险种：" + (tb.Columns.Contains("insutype") ? row["insutype"] : "") + "，清算类别：" + (tb.Columns.Contains("clr_type") ? row["clr_type"] : "")
                        + "，清算机构：" + (tb.Columns.Contains("setl_optins") ? row["setl_optins"] : "");
                    rtbCheckLog.AppendText(str1 + ";" + checkName + "失败：" + msg + "\r\n");
                    LoseLineCount += 1;
                }
            }
            // Failures here are only listed; the log gets no marker highlighting as the settlement
            // batch's log does.
            if (LoseLineCount == 0)
            {
                rtbCheckLog.AppendText("当前所有汇总" + checkName + "成功！\r\n");
            }
        }

        /// <summary>
        /// 批量结算补传
        /// </summary>
        private void btnPatchClr_Click(object sender, EventArgs e)
        {
        }

        private void cmsClearing_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
