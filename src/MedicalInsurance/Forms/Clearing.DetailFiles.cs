/*
 * Builds the hospital-side detail reconciliation file from the HIS settlement grid, zips it, sends
 * it to the center, and loads the center's reconciliation file back into a grid. The menu handlers
 * run as a chain through shared form fields. Export sets txtName and txtPath, and compress uses
 * them and sets finalAchPath. The byte-dump and upload handlers read finalAchPath; download stores
 * the 9102 reply in jo9102Rtn, and uncompress reads its filePath. tbTmp.Text is the file query
 * number for 3202 and download, and a file path for import; exportAndCompress and
 * uploadFileToCenter repeat the export-zip-upload steps with locals, returning 0 or -1 and passing
 * the result or an error text through their out parameter.
 */
using MedicalInsurance.Common;
using MedicalInsurance.FormSetter;
using MedicalInsurance.Helper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace MedicalInsurance.Forms
{
    public partial class Clearing : Form
    {

        #region 公共方法

        /// <summary>
        /// 写到txt里
        /// </summary>
        /// <param name="content"></param>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        public static void writeToTxt(string content,string filePath,string fileName)
        {
            // Output goes to filePath\fileName\fileName.txt, in a folder named after the file, so
            // that folder can later be zipped whole by tsmCompress or exportAndCompress.
            string outPath = filePath + "\\" + fileName;
            if (!Directory.Exists(outPath))
            {
                DirectoryInfo di = Directory.CreateDirectory(outPath);
            }
            string logPath = outPath + @"\" + fileName + ".txt";
            
            if (!File.Exists(logPath))
            {
                FileStream s = File.Create(logPath);
                s.Close();
            }


            // Append mode adds content after any text already in the file, so two calls with the
            // same names put both blocks in one file.
            FileStream fs = new FileStream(logPath, FileMode.Append, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs);
            sw.WriteLine(content);

            // The writer is closed before the stream so that its buffered text is flushed into the
            // file first.
            sw.Close();
            fs.Close();
        }


        /// <summary>
        /// 将文件按照二进制流读取到内存中
        /// </summary>
        /// <param name="fileName">文件地址,如:C:\\a.jpg</param>
        /// <returns></returns>
        public static byte[] ReadFileToByte(string fileName)
        {
            FileStream pFileStream = null;

            // pReadByte starts empty, so a missing or unreadable file returns a zero-length array
            // from the catch instead of throwing; callers get no other failure signal.
            byte[] pReadByte = new byte[0];
            try
            {
                pFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                BinaryReader r = new BinaryReader(pFileStream);
                r.BaseStream.Seek(0, SeekOrigin.Begin);    //将文件指针设置到文件开头
                pReadByte = r.ReadBytes((int)r.BaseStream.Length);

                return pReadByte;
            }
            catch
            {
                return pReadByte;
            }
            finally
            {
                // The stream is closed on both the success and the failure path.
                if (pFileStream != null)
                    pFileStream.Close();
            }

        }

        /// <summary>
        /// Byte[]转有符号文本
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string byteArrayToDecString(byte[] data)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Each byte is cast to sbyte, so values 128–255 become negative: bytes 0x41, 0xC8 give
            // "65,-56,". Every value, the last one included, is followed by a comma, and Trim
            // removes only whitespace.
            for (int i = 0; i < data.Length; i++)
            {
                //得到有符号十进制字符串
                sb.Append(string.Format(@"{0}", (sbyte)data[i]) + @",");
            }
            string strTemp = sb.ToString().Trim();
            return strTemp;
        }

        #endregion

        #region 点击事件

        /// <summary>
        /// 提取HIS端数据为txt
        /// </summary>
        /// <returns></returns>
        private int HISDetailDataExport(string filePath, string fileName)
        {
            // Writes one tab-separated line per row of the grid's DataTable: SettlementID,
            // MdtrtID, PersonnelNO, the three amounts and a flag. Returns 0 on success; any
            // exception, such as a non-numeric amount, is shown in a message box and gives -1.
            try
            {
                DataTable dt = (DataTable)dgvHisSettlRec.DataSource;
                string strAchs = "";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string strValidFlag = "";
                    decimal totalAmt = decimal.Parse(dt.Rows[i]["Sumamt"].ToString());
                    decimal fundPaySumamt = decimal.Parse(dt.Rows[i]["FundPaySumamt"].ToString());
                    decimal accountPaySumamt = decimal.Parse(dt.Rows[i]["AccountPaySumamt"].ToString());
                    //判断这条记录是否有效
                    if (dt.Rows[i]["ValidFlag"].ToString() == "0")//无效，是退费
                    {
                        // ValidFlag "0" is written as flag "1", and the amounts change sign only
                        // when BillType is also "-1". Example: Sumamt 120.50 with ValidFlag 0 and
                        // BillType -1 is written as -120.50 with flag 1; a row with ValidFlag 1
                        // keeps 120.50 and gets flag 0.
                        strValidFlag = "1";
                        if (dt.Rows[i]["BillType"].ToString()=="-1")
                        {
                            totalAmt *= -1;
                            fundPaySumamt *= -1;
                            accountPaySumamt *= -1;
                        }
                        
                    }
                    else//有效
                    {
                        strValidFlag = "0";
                    }
                    // Each row is prepended to the text built so far, so the file lists rows in
                    // reverse grid order. Every record starts with "\r\n", and the Remove(0, 2) below
                    // removes the leading one.
                    strAchs = "\r\n" + dt.Rows[i]["SettlementID"].ToString() + "\t" + dt.Rows[i]["MdtrtID"].ToString() +"\t"+ dt.Rows[i]["PersonnelNO"].ToString() + "\t" + totalAmt.ToString() + "\t" + fundPaySumamt.ToString() + "\t" + accountPaySumamt.ToString() + "\t" + strValidFlag + strAchs;
                }
                // With an empty table strAchs is still empty, so Remove throws and the method
                // returns -1 after the message box, writing no file.
                string strToWrite = strAchs.Remove(0, 2);

                //路径、文件夹名称、文件名称
                writeToTxt(strToWrite, filePath, fileName);
                return 0;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return -1;
            }
        }

        /// <summary>
        /// 提取明细数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmExport_Click(object sender, EventArgs e)
        {
            // The timestamp, down to ten-thousandths of a second, names both the folder and the
            // txt, and is kept in txtName so the later handlers find the same file.
            txtName = DateTime.Now.ToString("yyyyMMddHHmmssffff");
            txtPath = GlobalVariables.currentDirectory + @"\Download";

            // The return code is ignored; on failure txtName still holds the new name although no
            // folder was written.
            HISDetailDataExport(txtPath, txtName);

        }
        /// <summary>
        /// 压缩生成的文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmCompress_Click(object sender, EventArgs e)
        {

            // Zips the folder from the last export into a sibling .zip of the same name;
            // CreateFromDirectory throws if that zip already exists or the folder is missing, and
            // nothing here catches it.
            string archivePath = txtPath+@"\"+ txtName;

            finalAchPath = archivePath + ".zip";

            System.IO.Compression.ZipFile.CreateFromDirectory(archivePath, finalAchPath);
        }
        /// <summary>
        /// Byte[]转有符号文本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmZIPToSDec_Click(object sender, EventArgs e)
        {
            // Logs the zip built by tsmCompress as signed decimal text, the same form the upload
            // sends.
            byte[] data = ReadFileToByte(finalAchPath);
            string strText = byteArrayToDecString(data);

            GlobalVariables.writeLog(strText);
        }
        /// <summary>
        /// 上传文件并获取文件编号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmUploadZIP_Click(object sender, EventArgs e)
        {
            byte[] data = ReadFileToByte(finalAchPath);
            // The comma-separated bytes are wrapped in brackets and parsed into a JSON array, so
            // the file travels as a list of signed integers under "in" inside "fsUploadIn".
            string strText = "[" + byteArrayToDecString(data) + "]";
            JObject jo = new JObject();
            jo.Add("in", JArray.Parse(strText));
            jo.Add("filename", txtName + ".zip");
            jo.Add("fixmedins_code", GlobalVariables.hospitalNO);

            JObject joIn = new JObject();
            joIn.Add("fsUploadIn", jo);

            //调用公共
            InvokeHelper ih = new InvokeHelper();
            // The reply is not read here; uploadFileToCenter makes the same call and extracts the
            // file query number.
            JObject joRtn = ih.InvokeCenterService("9101", joIn.ToString());
            
        }

        /// <summary>
        /// Sends service 3202 with the totals of the selected settlement summary row, the statement
        /// period from dpST and dpED, and the file query number typed in tbTmp.
        /// </summary>
        private void tsm3202_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)dgvSettlSummary.DataSource;
            // The grid's current row is found in the DataTable through its bound item, so a sorted
            // grid gives the same row. Nothing happens without a selected row.
            if (dgvSettlSummary.CurrentRow == null) return;
            int i = dt.Rows.IndexOf(((DataRowView)dgvSettlSummary.CurrentRow.DataBoundItem).Row);

            dynamic data = new JObject();
            // Assigning through dynamic adds each member name as a JSON property of the JObject,
            // holding a string value.
            data.file_qury_no = tbTmp.Text;
            data.clr_type = dt.Rows[i]["clr_type"].ToString();
            data.setl_optins = dt.Rows[i]["setl_optins"].ToString();
            data.stmt_begndate = dpST.Value.ToString("yyyy-MM-dd HH:mm:ss");
            data.stmt_enddate = dpED.Value.ToString("yyyy-MM-dd HH:mm:ss");
            data.medfee_sumamt = dt.Rows[i]["medfee_sumamt"].ToString();
            data.fund_pay_sumamt = dt.Rows[i]["fund_pay_sumamt"].ToString();
            data.cash_payamt = dt.Rows[i]["cash_payamt"].ToString();
            data.fixmedins_setl_cnt = dt.Rows[i]["fixmedins_setl_cnt"].ToString();

            JObject jsonInValues = new JObject();
            jsonInValues.Add("data", data);

            InvokeHelper ih = new InvokeHelper();
            // The reply of 3202 is discarded.
            ih.InvokeCenterService("3202", jsonInValues.ToString());
        }
        /// <summary>
        /// 从中心端下载明细对帐文件
        /// </summary>
        /// <param name="sender">根据文件编号调用9102服务下载</param>
        /// <param name="e"></param>
        private void tsmDownload_Click(object sender, EventArgs e)
        {
            // The request names the zip txtName.zip, so it reuses the name from the last export in
            // this session.
            JObject jo = new JObject();
            jo.Add("file_qury_no", tbTmp.Text);
            jo.Add("filename", txtName + ".zip");
            jo.Add("fixmedins_code", GlobalVariables.hospitalNO);

            JObject joIn = new JObject();
            joIn.Add("fsDownloadIn", jo);

            //调用公共
            InvokeHelper ih = new InvokeHelper();
            // centerServiceDownload gets the zip name separately and the request wrapped by
            // SetJsonParam under code 9102; its reply is kept in jo9102Rtn for tsmUnCompress.
            jo9102Rtn = ih.centerServiceDownload(txtName + ".zip", GlobalVariables.SetJsonParam("9102", joIn).ToString());
        }
        /// <summary>
        /// 将文件解压到文件夹中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmUnCompress_Click(object sender, EventArgs e)
        {

            // Needs tsmDownload to have run first, since jo9102Rtn's filePath gives the downloaded
            // zip.
            string filePath = jo9102Rtn["filePath"].ToString();
            //解压的路径
            string extractPath = Environment.CurrentDirectory + @"\Download";
            // The extraction target uses the process working directory, not
            // GlobalVariables.currentDirectory as the export does.
            string filePath2 = extractPath;
            // Only a plain file at the Download path is deleted; an existing Download folder is
            // kept and extraction writes into it, throwing if any entry's target file already
            // exists.
            if (File.Exists(filePath2)) //如果存在同名文件
            {

                File.Delete(filePath2);  //则删除该文件

            }
            
            //解压zip文件
            ZipFile.ExtractToDirectory(filePath, extractPath);
        }

        /// <summary>
        /// 导入明细对帐表数据到GridView中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmImport_Click(object sender, EventArgs e)
        {
            GridViewSetter gs = new GridViewSetter();
            gs.SetHeaderTextOfDgvCenterSetlRec(dgvCenterSettlRec);

            #region 导入中心明细对帐文件

            //读txt对帐文件
            string outPath = tbTmp.Text;
            // tbTmp.Text is read here as the path of the center's reconciliation txt, and all its
            // lines are written to the log.
            string[] TempArray = System.IO.File.ReadAllLines(outPath);
            GlobalVariables.writeLog(string.Join("\r\n", TempArray));
            #region 定义列名

            // Column order matches the field order of each line, with sn added first.
            DataTable dbtb = new DataTable();

            dbtb.Columns.Add("sn", typeof(int));
            dbtb.Columns.Add("psn_no", typeof(string));
            dbtb.Columns.Add("mdtrt_id", typeof(string));
            dbtb.Columns.Add("setl_id", typeof(string));
            dbtb.Columns.Add("msgid", typeof(string));
            dbtb.Columns.Add("stmt_rslt", typeof(string));
            dbtb.Columns.Add("refd_setl_flag", typeof(string));
            dbtb.Columns.Add("memo", typeof(string));
            dbtb.Columns.Add("medfee_sumamt", typeof(string));
            dbtb.Columns.Add("fund_pay_sumamt", typeof(string));
            dbtb.Columns.Add("acct_pay", typeof(string));

            #endregion
            for (int i = 0; i < TempArray.Length; i++)
            {
                // A tab is appended before splitting so that a line with nine fields still gives
                // ten parts, the tenth empty for acct_pay. A line with fewer than nine fields, or
                // a blank line, makes the index lookups throw, and nothing catches it.
                string[] strSplit = (TempArray[i] + "\t").Split('\t');

                DataRow dRow;
                dRow = dbtb.NewRow();
                // sn is the zero-based line index in the file.
                dRow["sn"] = i;
                dRow["psn_no"] = strSplit[0];
                dRow["mdtrt_id"] = strSplit[1];
                dRow["setl_id"] = strSplit[2];
                dRow["msgid"] = strSplit[3];
                dRow["stmt_rslt"] = strSplit[4];
                dRow["refd_setl_flag"] = strSplit[5];
                dRow["memo"] = strSplit[6];
                dRow["medfee_sumamt"] = strSplit[7];
                dRow["fund_pay_sumamt"] = strSplit[8];
                dRow["acct_pay"] = strSplit[9];

                dbtb.Rows.Add(dRow);

            }
            // Rebinding replaces whatever the grid showed before.
            dgvCenterSettlRec.DataSource = dbtb;
            #endregion
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 提取并压缩对帐文件
        /// </summary>
        /// <param name="zipPath"></param>
        /// <returns></returns>
        private int exportAndCompress(out string zipPath)
        {
            // Does tsmExport and tsmCompress in one step with locals, so txtName, txtPath and
            // finalAchPath on the form stay unchanged. zipPath is set on every path: the zip's
            // full path on success, or the error text prefixed with the method name on failure.
            zipPath = "";
            try
            {
                //提取文件
                string txtName = DateTime.Now.ToString("yyyyMMddHHmmssffff");
                string txtPath = GlobalVariables.currentDirectory + @"\Download";
                // The export's return code is not checked; if it fails before writeToTxt runs, the
                // folder does not exist and CreateFromDirectory throws, which the catch turns into
                // -1.
                HISDetailDataExport(txtPath, txtName);

                //压缩文件

                string archivePath = txtPath + @"\" + txtName;
                zipPath = archivePath + ".zip";
                System.IO.Compression.ZipFile.CreateFromDirectory(archivePath, zipPath);
                return 0;
            }
            catch (Exception ex)
            {
                zipPath = $"exportAndCompress:{ex.Message}";
                return -1;
            }
        }
        /// <summary>
        /// 上传文件并获取文件编号
        /// </summary>
        /// <param name="zipPath"></param>
        /// <returns></returns>
        private int uploadFileToCenter(string zipPath,out string file_qury_no)
        {
            // Returns 0 with the center's file query number in file_qury_no, or -1 with an error
            // text there: the message from parseCenterReturnJson when the reply reports failure,
            // or the exception message prefixed with the method name.
            string strMSG = "";
            try
            {
                byte[] data = ReadFileToByte(zipPath);
                string strText = "[" + byteArrayToDecString(data) + "]";
                JObject jo = new JObject();
                jo.Add("in", JArray.Parse(strText));
                // Unlike tsmUploadZIP, the upload name comes from the zip path itself, so it
                // matches the name exportAndCompress chose.
                jo.Add("filename", Path.GetFileName(zipPath));
                jo.Add("fixmedins_code", GlobalVariables.hospitalNO);

                JObject joIn = new JObject();
                joIn.Add("fsUploadIn", jo);

                //调用公共
                InvokeHelper ih = new InvokeHelper();
                var joRtn = ih.InvokeCenterService("9101", joIn.ToString());

                // A nonzero result from parseCenterReturnJson marks the reply as failed, and
                // strMSG carries its message.
                if (JsonHelper.parseCenterReturnJson(joRtn, out strMSG) != 0)
                {
                    file_qury_no = strMSG;
                    return -1;
                }
                // The query number is read from the reply's output object by a dotted path.
                file_qury_no = JsonHelper.getJsonValue(joRtn, "output.file_qury_no");
                return 0;
            }
            catch (Exception e)
            {
                file_qury_no = $"uploadFileToCenter:{e.Message}";
                return -1;
            }
        }


        #endregion


    }
}
