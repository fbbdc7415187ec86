/*
 * Runs the detail check against the insurance center, compares the returned settlement records
 * with the HIS ones, and drives the clearing, summary and clearing-record queries on the Clearing
 * form. CheckDetail_Single chains the detail-check steps: export and compress, upload, check
 * request, zip download, then extraction into dgvCenterSettlRec. Each step returns 0 on success or
 * -1 on failure. Each step also leaves its result or error text in outParam, and the next step
 * consumes it. The query handlers build SQL text from the form's filter controls and send it to
 * the insurance service. The grids they fill come from the returned data, as do the records that
 * tsmAICheck_Click cross-checks by settlement ID.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using MedicalInsurance.Common;
using MedicalInsurance.Helper;
using MedicalInsurance.FormSetter;
using MedicalInsurance.Business;
using Sunny.UI;

namespace MedicalInsurance.Forms
{
    public partial class Clearing : Form
    {
        /// <summary>
        /// 明细核查
        /// </summary>
        /// <param name="file_qury_no"></param>
        /// <param name="outParam"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private int checkDetail(string file_qury_no,out string outParam, out string fileName)
        {
            // Set first so this out parameter has a value on every exit, including the catch path.
            fileName = "";
            try
            {
                DataTable dtRecordHis = (DataTable)dgvSettlSummary.DataSource;
                // Maps the grid's current row back to its DataTable row through DataBoundItem, so
                // the index is still right when the grid is sorted. A missing current row throws
                // here and ends up as a -1 with the message.
                int rowIndex = dtRecordHis.Rows.IndexOf(((DataRowView)dgvSettlSummary.CurrentRow.DataBoundItem).Row);
                GlobalVariables.patientAreaCode = "";

                // Properties assigned on this dynamic JObject become JSON properties with the same
                // names.
                dynamic jsonRequest = new JObject();
     
                jsonRequest.file_qury_no = file_qury_no;
                jsonRequest.clr_type = dtRecordHis.Rows[rowIndex]["clr_type"].ToString();
                jsonRequest.setl_optins = dtRecordHis.Rows[rowIndex]["setl_optins"].ToString();
                // The statement period comes from the two date pickers, formatted to the second.
                jsonRequest.stmt_begndate = dpST.Value.ToString("yyyy-MM-dd HH:mm:ss");
                jsonRequest.stmt_enddate = dpED.Value.ToString("yyyy-MM-dd HH:mm:ss");
                // The amounts and settlement count are copied as text from the selected summary
                // row.
                jsonRequest.medfee_sumamt = dtRecordHis.Rows[rowIndex]["medfee_sumamt"].ToString();
                jsonRequest.fund_pay_sumamt = dtRecordHis.Rows[rowIndex]["fund_pay_sumamt"].ToString();
                jsonRequest.cash_payamt = dtRecordHis.Rows[rowIndex]["cash_payamt"].ToString();
                jsonRequest.fixmedins_setl_cnt = dtRecordHis.Rows[rowIndex]["fixmedins_setl_cnt"].ToString();


                JObject request = new JObject();
                // The center expects the fields nested under "data".
                request.Add("data", jsonRequest);

                InvokeHelper invokeHelper = new InvokeHelper();
                JObject jsonResponse = invokeHelper.InvokeCenterService("3202", request.ToString());
                // A non-zero result means the center rejected the call, and outParam keeps the
                // parser's error text.
                if (JsonHelper.parseCenterReturnJson(jsonResponse, out outParam) != 0)
                {
                    return -1;
                }
                // On success outParam is overwritten with the file query number found under
                // output.fileinfo. CheckDetail_Single passes that number and fileName on to
                // downloadZIP.
                outParam = JsonHelper.getJsonValue(jsonResponse, "output.fileinfo.file_qury_no");
                fileName= JsonHelper.getJsonValue(jsonResponse, "output.fileinfo.filename");
              
                return 0;
            }
            catch (Exception ex)
            {
                // The method-name prefix tells the caller which pipeline step failed.
                outParam = "checkDetail:" + ex.Message;
                return -1;
            }
        }



        /// <summary>
        /// 下载压缩文件
        /// </summary>
        /// <param name="file_qury_no"></param>
        /// <param name="fileName"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        private int downloadZIP(string file_qury_no, string fileName, out string outParam)
        {
            outParam = "";
            try {

                // The download request carries the query number, the file name and the hospital
                // code from GlobalVariables.
                JObject fileinfo = new JObject();
                fileinfo.Add("file_qury_no", file_qury_no);
                fileinfo.Add("filename", fileName);
                fileinfo.Add("fixmedins_code", GlobalVariables.hospitalNO);

                JObject fsDownloadIn = new JObject();
                fsDownloadIn.Add("fsDownloadIn", fileinfo);

                InvokeHelper invokeHelper = new InvokeHelper();

                // The request is wrapped under "fsDownloadIn" and passed through SetJsonParam with
                // interface code 9102. fileName is also handed to the download call.
                JObject centerReturn = invokeHelper.centerServiceDownload(fileName, GlobalVariables.SetJsonParam("9102", fsDownloadIn.ToString()).ToString());
                string array = "";
                // If the business result signals failure, the "error" field of the reply becomes
                // the message.
                if (JsonHelper.parseBusinessJson(centerReturn, out array) != 0)
                {
                    outParam = JsonHelper.getJsonValue(centerReturn, "error");
                    return -1;
                }
                // On success, "filePath" holds the local path of the downloaded zip, which the
                // caller passes on as zipFilePath.
                outParam = JsonHelper.getJsonValue(centerReturn, "filePath");


                return 0;
            }
            catch(Exception ex)
            {
                outParam = "downloadZIP:" + ex.Message;
                return -1;
            }

        
        }

        /// <summary>
        /// 解压Result.txt文件，导入到centerSetlRec表
        /// </summary>
        /// <returns></returns>
        private int importToDgvCenterSetlRec(string fileName, string zipFilePath, out string outParam)
        {
            outParam = "";
            try
            {
                // Drops the last four characters, so "abc.zip" becomes "abc". A name shorter than
                // four characters throws, and the method returns -1.
                String fileDate = fileName.Substring(0, fileName.Length - 4);//获取压缩包文件名
                // The archive is unpacked to Download\<name without extension> under the current
                // working directory.
                String extractDir = System.Environment.CurrentDirectory + "\\Download" + "\\" + fileDate;//获取解压文件的根路径

                if (Directory.Exists(extractDir))
                {
                    // Old contents are removed recursively, because ExtractToDirectory throws when
                    // a target file already exists.
                    Directory.Delete(extractDir, true);
                }

                // After the delete this is always true, so the directory starts out empty.
                if (!Directory.Exists(extractDir))
                {
                    Directory.CreateDirectory(extractDir);
                }

                ZipFile.ExtractToDirectory(zipFilePath, extractDir);

                GridViewSetter gridViewSetter = new GridViewSetter();
                gridViewSetter.SetHeaderTextOfDgvCenterSetlRec(dgvCenterSettlRec);

                // Each line of result.txt in the extracted folder becomes one grid row, with
                // tab-separated fields in the order assigned below.
                string[] role = File.ReadAllLines(extractDir + "\\result.txt");
                DataTable dt = new DataTable();
                dt.Columns.Add("sn", typeof(int));
                dt.Columns.Add("psn_no", typeof(string));
                dt.Columns.Add("mdtrt_id", typeof(string));
                dt.Columns.Add("setl_id", typeof(string));
                dt.Columns.Add("msgid", typeof(string));
                dt.Columns.Add("stmt_rslt", typeof(string));
                dt.Columns.Add("refd_setl_flag", typeof(string));
                dt.Columns.Add("memo", typeof(string));
                dt.Columns.Add("medfee_sumamt", typeof(string));
                dt.Columns.Add("fund_pay_sumamt", typeof(string));
                dt.Columns.Add("acct_pay", typeof(string));
                for (int i = 0; i < role.Length; i++)
                {
                    // The appended tab makes a line with only nine fields still yield ten
                    // elements. For example, "a\tb\t…" with eight tabs becomes ten parts, and
                    // acct_pay gets "". A line with fewer fields throws on indexing, and the whole
                    // import fails.
                    string[] rows = (role[i] + "\t").Split('\t');
                    DataRow dr = dt.NewRow();
                    // sn is a 1-based running number, not a field from the file.
                    dr["sn"] = i + 1;
                    dr["psn_no"] = rows[0];
                    dr["mdtrt_id"] = rows[1];
                    dr["setl_id"] = rows[2];
                    dr["msgid"] = rows[3];
                    dr["stmt_rslt"] = rows[4];
                    dr["refd_setl_flag"] = rows[5];
                    dr["memo"] = rows[6];
                    dr["medfee_sumamt"] = rows[7];
                    dr["fund_pay_sumamt"] = rows[8];
                    dr["acct_pay"] = rows[9];
                    dt.Rows.Add(dr);
                }
                // Binding the new table replaces whatever the center grid showed before.
                dgvCenterSettlRec.DataSource = dt;
                return 0;
            }
            catch(Exception ex)
            {
                outParam = "importToDgvCenterSetlRec:" + ex.Message;
                return -1;
            }

        }

        /// <summary>
        /// 单条明细核查
        /// </summary>
        /// <returns></returns>
        private int CheckDetail_Single(out string outParam)
        {
            outParam = "";
            CenterBusiness centerBusiness = new CenterBusiness();
            JObject signInResult;
            // Signs in to the center before the export and upload steps run.
            centerBusiness.SignIn(out signInResult);

            try
            {
                //生成.txt、.ctl文件并压缩
                if ( exportAndCompress(out outParam)!=0)
                {
                    return -1;
                }
                // The export result is kept in its own variable, because the next call overwrites
                // outParam.
                string exportAndCompressResult = outParam;

                GlobalVariables.writeLog("exportAndCompress:"+ exportAndCompressResult);

                //上传文件
                if ( uploadFileToCenter(exportAndCompressResult, out outParam) != 0)
                {
                    return -1;
                }
                GlobalVariables.writeLog("uploadFileToCenter:" + outParam);
                //调用中心对账接口
                string file_qury_no = outParam;
                string fileName = "";
                if ( checkDetail(file_qury_no, out outParam, out fileName) != 0)
                {
                    return -1;
                }
                // The check reply supplies the query number used for the download, which replaces
                // the uploaded one.
                file_qury_no = outParam;
                GlobalVariables.writeLog("checkDetail:" + outParam+"///"+fileName);

                //下载Zip压缩包
                if ( downloadZIP(file_qury_no, fileName,out outParam) != 0)
                {
                    return -1;
                }

                // The variable is reused to hold the local zip path returned by downloadZIP.
                exportAndCompressResult = outParam;
                GlobalVariables.writeLog("downloadZIP:" + outParam);
                //解压.txt文件，导入到dgvCenterSetlRec
                if ( importToDgvCenterSetlRec(fileName, exportAndCompressResult,out outParam) != 0)
                {
                    return -1;
                }

                // After a successful import outParam is empty, so this log line has no detail
                // text.
                GlobalVariables.writeLog("importToDgvCenterSetlRec:" + outParam);
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "CheckDetail_Single:" + ex.Message;
                return -1;
            }
        }

        private void dgvRowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            DataGridView d = (DataGridView)sender;
            // A fixed header width leaves room for the row numbers.
            d.RowHeadersWidth = 60;

            // Header cells get 1-based numbers, but only while the grid has more than one row.
            if (d.Rows.Count > 1)
                e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }

        private void dgvSettlSummary_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // The same numbering applies to the summary grid.
            if (dgvSettlSummary.Rows.Count > 1)
                e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }

        private void dgvHisSettlRec_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // The same numbering applies to the HIS settlement grid.
            if (dgvHisSettlRec.Rows.Count > 1)
                e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }

        /// <summary>
        /// 比较dgv
        /// </summary>
        /// <param name="value"></param>
        /// <param name="colName">字段</param>
        /// <returns></returns>
        private int compareDataGridView(string value, string colName, UIDataGridView dgv)
        {
            try
            {
                // A linear scan that returns 0 on the first cell equal to value and -1 when no row
                // matches.
                for (int i = 0; i < dgv.RowCount; i++)
                {
                    if (dgv.Rows[i].Cells[colName].Value.ToString() == value)
                    {
                        return 0;
                    }
                }

                return -1;
            }
            catch (Exception ex)
            {
                // Any exception, such as an unknown column name or a null cell value, shows a
                // message and returns -1. Callers then count the record as not found.
                MessageBox.Show("compareDataGridView" + ex.Message);
                return -1;

            }

        }


        private void tsmAICheck_Click(object sender, EventArgs e)
        {
          

            // First pass: every HIS settlement ID missing from the center grid is painted red and
            // logged.
            for(int i=0;i< dgvHisSettlRec.RowCount;i++)
            {
                string cellValue = dgvHisSettlRec.Rows[i].Cells["SettlementID"].Value.ToString();
                string colName = "setl_id";
                if(compareDataGridView(cellValue,colName,dgvCenterSettlRec)!=0)
                {
                    dgvHisSettlRec.Rows[i].DefaultCellStyle.BackColor = Color.Red;
                    rtbCheckDetailLog.AppendText("HIS结算ID:"+ cellValue + "在中心明细中未找到数据！\r\n");
                }
            }

            // Second pass in the other direction, because the first pass only finds records
            // missing on the center side. Both passes together run in time proportional to the
            // product of the two row counts.
            for(int i=0;i< dgvCenterSettlRec.RowCount;i++)
            {
                string cellValue = dgvCenterSettlRec.Rows[i].Cells["setl_id"].Value.ToString();
                string colName = "SettlementID";
                if(compareDataGridView(cellValue, colName, dgvHisSettlRec) != 0)
                {
                    dgvCenterSettlRec.Rows[i].DefaultCellStyle.BackColor = Color.Red;
                    rtbCheckDetailLog.AppendText("中心结算ID:"+ cellValue + "在HIS明细中未找到数据！\r\n");
                }
            }

        }

        private void tsmCheckDetail_Batch_Click(object sender, EventArgs e)
        {
            // The batch detail check is delegated to batchCheck with a true argument.
            batchCheck(true);
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (dgvHisSettlRec.CurrentRow == null) return;
            // As in checkDetail, the current row is mapped back to its DataTable row so sorting
            // does not shift the index.
            int rowIndex = ((DataTable)dgvHisSettlRec.DataSource).Rows.IndexOf(((DataRowView)dgvHisSettlRec.CurrentRow.DataBoundItem).Row);
            DataTable dtHis = (DataTable)dgvHisSettlRec.DataSource;
            MessageBox.Show(dtHis.Rows[rowIndex]["AccountPaySumamt"].ToString());


        }


        /// <summary>
        /// 中心对账：统筹日期、起+1日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddOneDay_Click(object sender, EventArgs e)
        {
            // Both ends move together, so the width of the period stays the same.
            dpST.Value = dpST.Value.AddDays(1);
            dpED.Value = dpED.Value.AddDays(1);
        }
        /// <summary>
        /// 中心对账：统筹日期、起-1日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReduceOndDay_Click(object sender, EventArgs e)
        {
            // Both ends move back one day, keeping the width of the period.
            dpST.Value = dpST.Value.AddDays(-1);
            dpED.Value = dpED.Value.AddDays(-1);
        }


        /// <summary>
        /// 单条清算接口
        /// </summary>
        private void Clearing1()
        {
            int rowIndex = dgvSettlSummary.CurrentRow.Index;
            DataTable dtRecordHis = (DataTable)dgvSettlSummary.DataSource;

            JObject data = new JObject();
            data.Add("", dgvSettlSummary.CurrentRow.Cells[""].Value.ToString());
        }


        private void btnQueryClrSum_Click(object sender, EventArgs e)
        {
            ///2对账完查询汇总结算信息
            DataTable dt = (DataTable)cbInterface_2.DataSource;
            int rowIndex = cbInterface_2.SelectedIndex;
            // Every amount is multiplied by billtype, so rows are added or subtracted by its sign.
            // For example, a row with billtype 1 and Sumamt 100 plus a row with billtype -1 and
            // Sumamt 30 give 70. psntime counts rows whatever their sign.
            string sqlStr = "SELECT SUM(billtype*Sumamt) AS medfee_sumamt,SUM(billtype*(0.00+FundPaySumamt+AccountPaySumamt+PersonCashPay)) AS med_sumfee, " +
                "  SUM(billtype*PersonCashPay) AS cash_payamt, ";
            sqlStr += " count(*) AS psntime,";
            sqlStr += " SUM(billtype*AccountPaySumamt) AS acct_pay,SUM(billtype*FundPaySumamt) AS fund_appy_sum, ";
            sqlStr += " ClearingType as clr_type,ClearingWay as clr_way,Interface_Dr ";
            // The hospital ID comes from the row of the selected interface in cbInterface_2's data
            // table.
            sqlStr += " FROM  MedInsu_Tables.Settlement WHERE Hosp_Dr=" + dt.Rows[rowIndex]["HospitalDr"].ToString();
            // Both time bounds are strict and use the pickers' display text.
            sqlStr += " and OccurTime>'" + dpST_2.Text + "'";
            sqlStr += " and OccurTime<'" + dpED_2.Text + "'";
            // Each optional filter is added only when its control has text, so empty controls
            // widen the query.
            if (this.cbInterface_2.Text != "")
            {
                sqlStr += " and interface_dr =" + dt.Rows[rowIndex]["ID"].ToString();
            }
            if (this.cbInsutype_2.Text != "")
            {
                // Selected values pass through EscapeSqlValue before being quoted.
                sqlStr += " and InsuranceType ='" + EscapeSqlValue(cbInsutype_2.SelectedValue) + "'";
            }
            if (this.cbClrType_2.Text != "")
            {
                sqlStr += " and ClearingType ='" + EscapeSqlValue(cbClrType_2.SelectedValue) + "'";
            }
            if (this.tbSettlOption_2.Text != "")
            {
                sqlStr += " and ClearingOrgan ='" + EscapeSqlValue(tbSettlOption_2.Text) + "'";
            }
            if (this.cbClrWay_2.Text != "")
            {
                sqlStr += " and ClearingWay ='" + EscapeSqlValue(cbClrWay_2.SelectedValue) + "'";
            }
            // Index 0 adds no validity filter, index 1 keeps ValidFlag 1, and any other index
            // keeps ValidFlag -1.
            if (cbValid_2.SelectedIndex != 0)
            {
                if (cbValid_2.SelectedIndex == 1)
                {
                    sqlStr += " and ValidFlag =1";
                }
                else sqlStr += " and ValidFlag =-1";
            }
            // These filters apply only when interfaceDr is 1. Index 2 keeps rows with these two
            // insuplc_admdvs codes, index 1 excludes them, and index 0 adds no filter.
            if(GlobalVariables.interfaceDr==1 && cbOtherPlaceFlag.SelectedIndex==2)
            {
                sqlStr += " and (insuplc_admdvs='519900' or insuplc_admdvs='510000')";
            }
            if (GlobalVariables.interfaceDr == 1 && cbOtherPlaceFlag.SelectedIndex == 1)
            {
                sqlStr += " and (insuplc_admdvs<>'519900' and insuplc_admdvs<>'510000')";
            }
            // Grouping yields one summary row per interface, clearing type and clearing way
            // combination.
            sqlStr += " Group By Interface_Dr,ClearingType,ClearingWay";
            JObject data = new JObject();
            data.Add("sqlStr", sqlStr);
            // The service expects {"params":[{"sqlStr":…}],"code":…}.
            JArray jArray = new JArray();
            jArray.Add(data);

            JObject result = new JObject();
            result.Add("params", jArray);
            result.Add("code", "09010068");

            InvokeHelper invokeHelper = new InvokeHelper();
            JObject jo = invokeHelper.invokeInsuService(result.ToString(), "查询汇总结算信息(清算)");
            // The returned result.data array is converted straight into the table the clearing
            // summary grid shows.
            DataTable dt3 = (DataTable)jo["result"]["data"].ToObject(typeof(DataTable));

            dgvClearingSum.DataSource = dt3;

        }

        private static string EscapeSqlValue(object value)
        {
            // Null becomes an empty string, and each single quote is doubled, so O'Neil becomes
            // O''Neil inside the quoted literal.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }


        private void tmsClearing_2_Click(object sender, EventArgs e)
        {
            string outParam = "";
            //异地本地清算
            if (GlobalVariables.interfaceDr == 1 && cbOtherPlaceFlag.SelectedIndex == 1)
            {
                if (OthPlcClearing_Single(out outParam) != 0)
                {
                    MessageBox.Show("异地清算失败："+ outParam);
                }
                else
                {
                    MessageBox.Show("异地清算成功");
                }
            }
            else
            {
                if (Clearing_Single(out outParam) != 0)
                {
                    MessageBox.Show("清算失败："+ outParam);
                }
                else
                {
                    MessageBox.Show("清算成功");
                }
            }

        }

        private void btnClose_3_Click(object sender, EventArgs e)
        {
            Close();
        }


        private void btnQueryClearing_Click(object sender, EventArgs e)
        {
            //查询清算记录

            DataTable dt = (DataTable)cbInterface_3.DataSource;
            int rowIndex = cbInterface_3.SelectedIndex;
            // The hospital and interface IDs both come from the selected row of cbInterface_3's
            // data table.
            string sqlStr = "SELECT * from  MedInsu_Tables.ClearingRecord where Hosp_Dr=" + dt.Rows[rowIndex]["HospitalDr"].ToString();
            sqlStr += " and interface_dr =" + dt.Rows[rowIndex]["ID"].ToString();
            // Option 0 filters by occurrence time strictly inside whole days. Any other option
            // keeps records whose Begndate and Enddate both fall inclusively within the range.
            if (rbgTimeWay.SelectedIndex==0)
            {
                sqlStr += " and OccurTime>'" + dpST_3.Value.ToString("yyyy-MM-dd 00:00:00") + "'";
                sqlStr += " and OccurTime<'" + dpED_3.Value.ToString("yyyy-MM-dd 23:59:59") + "'";
            }
            else
            {
                sqlStr += " and Begndate>='" + dpST_3.Value.ToString("yyyy-MM-dd 00:00:00") + "'";
                sqlStr += " and Enddate<='" + dpED_3.Value.ToString("yyyy-MM-dd 23:59:59") + "'";
            }
            // Same validity rule as the summary query: 0 means no filter, 1 means ValidFlag 1,
            // anything else means -1.
            if (cbValid_3.SelectedIndex != 0)
            {
                if (cbValid_3.SelectedIndex == 1)
                {
                    sqlStr += " and ValidFlag =1";
                }
                else sqlStr += " and ValidFlag =-1";
            }

            JObject data = new JObject();
            data.Add("sqlStr", sqlStr);

            JArray jArray = new JArray();
            jArray.Add(data);

            JObject result = new JObject();
            result.Add("params", jArray);
            // The request has the same params/code shape as the summary query, with a different
            // code.
            result.Add("code", "09010069");

            InvokeHelper invokeHelper = new InvokeHelper();
            JObject jo = invokeHelper.invokeInsuService(result.ToString(), "查询清算信息");
            DataTable dt3 = (DataTable)jo["result"]["data"].ToObject(typeof(DataTable));
            dgvClearingData.DataSource = dt3;
        }


        private void btnCancleClearing_Click(object sender, EventArgs e)
        {
            //撤销清算

            string outParam = "";

            // Success or failure is reported in a message box, with the step's text on failure.
            if (CancleClearing_Single(out outParam) != 0)
            {
                MessageBox.Show("撤销清算失败：" + outParam);
            }
            else
            {
                MessageBox.Show("撤销清算成功");
            }

        }




        /// <summary>
        /// 中心对账：统筹日期、月+1月
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddMonth_Click(object sender, EventArgs e)
        {
            // The start date moves forward one month.
            dpST_2.Value = dpST_2.Value.AddMonths(1);
            // The end becomes one minute before the first day of the following month. For a start
            // at midnight on the 15th of a 30-day month, AddDays(-14) gives the 1st, AddMonths(1)
            // the next 1st, and minus one minute gives 23:59 on the 30th.
            dpED_2.Value = dpST_2.Value.AddDays(1 - dpST_2.Value.Day).AddMonths(1).AddMinutes(-1);

        }
    }



}
