/*
 * Shows one main settlement together with the mutual-aid settlements recorded against it, lets the
 * cashier add or cancel mutual-aid settlements, and hands the combined summary back to the caller.
 * Every load runs getSettlInfo before getSumamtInfo, because the summary totals are computed from
 * the detail table that the first call fills. Adding runs the chooser dialog, a card read, center
 * call S2101 and two cloud inserts, then reloads both grids. Cancelling runs center call S2102,
 * then the cloud cancel, then the same reload; the two cancel steps share the chosen row through
 * indexOfCancle. Confirming builds finalSettlementInfo from the summary row and closes with
 * DialogResult.OK.
 */
using MedicalInsurance.Business;
using MedicalInsurance.Common;
using MedicalInsurance.FormSetter;
using MedicalInsurance.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MedicalInsurance.Forms
{
    /// <summary>
    /// 结算窗口 
    /// </summary>
    public partial class MutualAid : Form
    {
        /// <summary>
        /// Summary table; only row 0 is read or changed, and getSumamtInfo shifts its account and
        /// cash amounts by the weighted mutual-aid totals.
        /// </summary>
        public DataTable dtSumumt;
        /// <summary>
        /// Detail table bound to dgvSettlInfo; row 0 is used throughout as the main settlement and
        /// rows from index 1 on as mutual-aid settlements, so grid row i and table row i must stay
        /// in step.
        /// </summary>
        public DataTable dtSettlInfo;
        /// <summary>
        /// Main settlement ID that both queries filter on; a null value is sent as an empty string.
        /// </summary>
        public string settlementID;
        /// <summary>
        /// JSON text built by btYes_Click for the caller to read once the dialog returns OK.
        /// </summary>
        public string finalSettlementInfo;
        /// <summary>
        /// Set from the chooser dialog and sent unchanged in the S2101 request.
        /// </summary>
        public string relation; // 同省市
        public string set_flag; // 同单位
        /// <summary>
        /// Copied from the chooser dialog and sent as acct_mulaid_pay in the S2101 request.
        /// </summary>
        public string mutualAidPay; // 授权支付金额

        /// <summary>
        /// Reset to 1 by getSumamtInfo, which then adds one for each detail row after row 0 whose
        /// BillType is 1; saveMutualAidSettlementToCloudPlatform adds one more to stamp the new
        /// record's MutualAidFlag.
        /// </summary>
        int numbersOfMutualAid = 1; //共济结算总次数，主结算是1次，
        /// <summary>
        /// Set by cancleMutualAid from the grid selection and read by
        /// cancleMutualAidOfCloudPlatform, so both cancel steps act on the same row even though the
        /// selection moves between them.
        /// </summary>
        int indexOfCancle = -1; //中心撤销的共济结算行，云平台撤销同一行

        /// <summary>
        /// Used for the SQL settlement queries and for the cloud-side cancel.
        /// </summary>
        InsuServices iris = new InsuServices(); 
        /// <summary>
        /// Used for center calls S2101 and S2102 and for the cloud insert services.
        /// </summary>
        InvokeHelper center = new InvokeHelper();
        /// <summary>
        /// Takes the main settlement ID from the setl_id property of jo and loads both grids; load
        /// errors are discarded here and only leave the grids empty or stale.
        /// </summary>
        public MutualAid(JObject jo)
        {
            InitializeComponent();
            GridViewSetter gridViewSetter = new GridViewSetter();
            gridViewSetter.SetHeaderTextOfDgvMutualAidSettleInfo(dgvSettlInfo);
            gridViewSetter.SetHeaderTextOfDgvMutualAidSumamtInfo(dgvSumamt);
            settlementID = JsonHelper.getJsonValue(jo, "setl_id");

            string output;  

            // getSumamtInfo reads dtSettlInfo, so the detail table has to be loaded first.
            getSettlInfo(out output);
            getSumamtInfo(out output);
        }

            /// <summary>
            /// Same as the JObject constructor, but takes the main settlement ID directly.
            /// </summary>
            public MutualAid(string settlId)
        {
            InitializeComponent();
            GridViewSetter gridViewSetter = new GridViewSetter();
            gridViewSetter.SetHeaderTextOfDgvMutualAidSettleInfo(dgvSettlInfo);
            gridViewSetter.SetHeaderTextOfDgvMutualAidSumamtInfo(dgvSumamt);
            settlementID = settlId;
            string output;

            getSettlInfo(out output);
            getSumamtInfo(out output);
        }

        /// <summary>
        /// Loads nothing; the grids stay empty until btQuerySettlInfo_Click supplies an ID.
        /// </summary>
        public MutualAid()
        {
            InitializeComponent();
            GridViewSetter gridViewSetter = new GridViewSetter();
            gridViewSetter.SetHeaderTextOfDgvMutualAidSettleInfo(dgvSettlInfo);
            gridViewSetter.SetHeaderTextOfDgvMutualAidSumamtInfo(dgvSumamt); 

        }

        /// <summary>
        /// Loads the main settlement's own record into dtSumumt, then folds the detail rows into it
        /// with each row weighted by its BillType, so a row with BillType 1 adds and a row with -1
        /// would subtract. Returns 0, or 1 with the exception message in errMsg.
        /// </summary>
        private int getSumamtInfo(out string errMsg)
        {
            errMsg = "";
            try
            {
                // Quotes in the ID are doubled so the value stays inside its string literal;
                // Hosp_Dr is concatenated unquoted.
                string sql = "SELECT * FROM  MedInsu_Tables.Settlement WHERE Hosp_Dr="+ GlobalVariables.hospitalDr + " AND SettlementID='"+ (settlementID ?? "").Replace("'", "''") + "'";
                JObject jo = iris.querySettlementInfo(sql);
                 // The result.data node of the service reply becomes a DataTable; if that node is
                 // missing the call throws and the catch returns 1.
                 dtSumumt = (DataTable)JsonConvert.DeserializeObject(jo["result"]["data"].ToString(), typeof(DataTable));
                decimal settlementPaySum = 0;
                decimal mutualAidSum = 0;
                decimal totalMutualAidSum = 0;
                // The count is rebuilt from scratch on every reload, so after an add or a cancel
                // it matches the rows on screen.
                numbersOfMutualAid = 1;
                // Row 0 is skipped as the main settlement. Example: rows 1 and 2 with
                // AccountPaySumamt 30 and 20, both BillType 1, give settlementPaySum 50 and
                // numbersOfMutualAid 3.
                for (int i = 1; i < dtSettlInfo.Rows.Count; i++)
                {
                    // BillType must parse as an integer; an empty or text value throws and the
                    // method returns 1.
                    int flagOfMainSettl = int.Parse(dtSettlInfo.Rows[i]["BillType"].ToString());
                    settlementPaySum += decimal.Parse(dtSettlInfo.Rows[i]["AccountPaySumamt"].ToString()) * flagOfMainSettl;
                    totalMutualAidSum += decimal.Parse(dtSettlInfo.Rows[i]["AccountMutualAidAmount"].ToString()) * flagOfMainSettl;
                    if (flagOfMainSettl == 1)
                    {
                        numbersOfMutualAid++;
                    }
                    else
                    {
                        // Rows whose BillType is not 1 are drawn in red and do not raise the
                        // count, but their amounts still enter the sums, multiplied by their
                        // BillType.
                        dgvSettlInfo.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                    }
                }
                dgvSettlInfo.Refresh();
                // Continuing the example, a main AccountPaySumamt of 10 and PersonCashPay of 100
                // become 60 and 50, so the mutual-aid amount moves from cash to account pay.
                dtSumumt.Rows[0]["AccountPaySumamt"] = decimal.Parse(dtSumumt.Rows[0]["AccountPaySumamt"].ToString()) + settlementPaySum;
                dtSumumt.Rows[0]["PersonCashPay"] = decimal.Parse(dtSumumt.Rows[0]["PersonCashPay"].ToString()) - settlementPaySum;
                // AccountMutualAidAmount is set to the same weighted account-pay sum, 50 in the
                // example, and btYes_Click later sends it as acct_mulaid_pay.
                dtSumumt.Rows[0]["AccountMutualAidAmount"] = settlementPaySum; 
                dgvSumamt.DataSource = dtSumumt;
                // Selects the last detail row, which btCancleMutualAid then acts on unless the
                // user picks another row.
                dgvSettlInfo.SelectedIndex = dgvSettlInfo.Rows.Count - 1;
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;

                return 1;
            }
        }
        /// <summary>
        /// Fills dtSettlInfo with every settlement whose MainSettlementIDOfMutualAid matches
        /// settlementID and binds it to the grid. Returns 0, or 1 with the exception message; if
        /// the query or the conversion fails, dtSettlInfo keeps its previous table.
        /// </summary>
        private int getSettlInfo(out string errMsg)
        {
            errMsg = "";
            try
            {
                string sql = "SELECT * FROM  MedInsu_Tables.Settlement WHERE Hosp_Dr="+GlobalVariables.hospitalDr+" AND MainSettlementIDOfMutualAid='" + (settlementID ?? "").Replace("'", "''") + "'";
                JObject jo = iris.querySettlementInfo(sql);
                dtSettlInfo = (DataTable)JsonConvert.DeserializeObject(jo["result"]["data"].ToString(), typeof(DataTable));
                dgvSettlInfo.DataSource = dtSettlInfo;
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;

                return 1;
            }
        }

        /// <summary>
        /// 医保共济结算
        /// </summary>
        /// <param name="patInfo"></param>
        /// <returns></returns>
        private int mutualAid(string patInfo, out string output)
        {
            // Builds the S2101 request from the card-read patient JSON and the main settlement in
            // dtSettlInfo row 0. Returns 0 with the whole response JSON in output, -1 with the
            // center's error text, or 1 with an exception message; callers only test for nonzero.
            output = "";
            dynamic contentParam = new JObject();
            string patientNO, patCertType, patCertNO, insuType;
            try
            {
                GlobalVariables.writeLog("PATINFO", patInfo, "");
                // patInfo must contain output.baseinfo, selectedInsuInfo and comInfo objects; a
                // missing node or field throws and the method returns 1.
                JObject jPatientInfo = JObject.Parse(patInfo);
                JObject jBaseInfo = JObject.FromObject(jPatientInfo["output"]["baseinfo"]);
                JObject jArgs = JObject.FromObject(jPatientInfo["selectedInsuInfo"]);
                JObject jComInfo = JObject.FromObject(jPatientInfo["comInfo"]);
                patientNO = jBaseInfo["psn_no"].ToString();
                patCertType = jComInfo["mdtrt_cert_type"].ToString();
                patCertNO = jComInfo["mdtrt_cert_no"].ToString();
                insuType = jArgs["insutype_old"].ToString();
                // Replaces the patient area code set in btMutualAid_Click with the insured place
                // taken from the card read.
                GlobalVariables.patientAreaCode = JsonHelper.getJsonValue(jArgs, "insuplc_admdvs");

                // card_token travels inside expContent rather than at the top level of data.
                contentParam.card_token = GlobalVariables.card_token;
                JObject data = new JObject();
                data.Add("psn_no", patientNO);
                data.Add("mdtrt_cert_type", patCertType);
                data.Add("mdtrt_cert_no", patCertNO);
                data.Add("insutype", insuType);
                data.Add("acct_mulaid_pay", mutualAidPay);  // 帐户共济支付金额0左右，其他填为""
                // Every ima_ field describes the main settlement, so dtSettlInfo must be loaded
                // and non-empty before this call.
                data.Add("ima_mdtrt_id", dtSettlInfo.Rows[0]["MdtrtID"].ToString());  // 共济全程医疗服务标识

                data.Add("ima_setl_id", dtSettlInfo.Rows[0]["SettlementID"].ToString());  // 共济全程结算标识
                data.Add("ima_certno", dtSettlInfo.Rows[0]["CertificateNO"].ToString());  // 共济全程证件号码
                data.Add("ima_med_type", dtSettlInfo.Rows[0]["MedicalType"].ToString());  // 共济全程医疗类别
                data.Add("ima_medfee_sumamt", dtSettlInfo.Rows[0]["Sumamt"].ToString());  // 共济全程医疗费总额
                data.Add("ima_fund_pay_sumamt", dtSettlInfo.Rows[0]["FundPaySumamt"].ToString());  // 共济全程基金支付总额

                data.Add("ima_acct_pay", dtSettlInfo.Rows[0]["AccountPaySumamt"].ToString());  // 共济全程账户支付金额
                data.Add("ima_psn_cash_pay", dtSettlInfo.Rows[0]["PersonCashPay"].ToString()); // 共济全程个人现金支付
                data.Add("ima_psn_no", dtSettlInfo.Rows[0]["PersonnelNO"].ToString());  // 共济全程个人编号
                data.Add("ima_psn_name", dtSettlInfo.Rows[0]["PatientName"].ToString());  // 共济全程姓名
                data.Add("relation", relation);  // 同省市
                data.Add("set_flag", set_flag);  // 同单位
                data.Add("expContent", contentParam);

                JObject inputParam = new JObject();
                inputParam.Add("data", data);
                JObject joOutput1 = center.InvokeCenterServiceOfMutualAid("S2101", inputParam.ToString());
                // parseCenterReturnJson decides success; on failure output keeps its error text,
                // and on success output is replaced with the whole response.
                if (JsonHelper.parseCenterReturnJson(joOutput1, out output) != 0)
                {
                    return -1;
                }
                else
                {
                    output = joOutput1.ToString();
                    return 0;
                }

            }
            catch (Exception ex)
            {
                output = ex.Message;
                return 1;
            }
        }

        /// <summary>
        /// Cancels the selected mutual-aid settlement at the center with S2102. A row qualifies
        /// only if its MutualAidFlag is not empty, 0 or 1: empty or 0 means no mutual aid, and 1
        /// marks the main settlement. Returns 0 with the whole response JSON in errMsg, which the
        /// caller passes on, or -1 with a message.
        /// </summary>
        private int cancleMutualAid(out string errMsg)
        {
            errMsg = "";
            try
            {
                // The index is also stored in indexOfCancle because the selection moves on
                // success; with no selection the index is -1, the row lookup throws and the catch
                // returns -1.
                int index = indexOfCancle = dgvSettlInfo.SelectedIndex;
                if (dtSettlInfo.Rows[index]["MutualAidFlag"].ToString() == "" || dtSettlInfo.Rows[index]["MutualAidFlag"].ToString() == "0")
                {
                    errMsg = "当前结算无共济支付信息！";
                    return -1;
                }
                // A non-numeric flag throws here and is reported through the catch.
                if (int.Parse(dtSettlInfo.Rows[index]["MutualAidFlag"].ToString()) == 1)
                {
                    errMsg = "当前结算为主结算，请选择正确的共济支付结算！";
                    return -1;
                }

                // InterfaceDr 1 and 5 each switch the global center URL and hospital area code;
                // any other value keeps whatever the last add or cancel set.
                if (dtSettlInfo.Rows[index]["InterfaceDr"].ToString() == "1")
                {
                    GlobalVariables.mutualAidCenterURL = "http://203.0.113.59:8080/mss/web/api/fsi/callService";
                    GlobalVariables.mutualAidHospitalAreaCode = "519900";
                }
                if (dtSettlInfo.Rows[index]["InterfaceDr"].ToString() == "5")
                {
                    GlobalVariables.mutualAidCenterURL = "http://203.0.113.61:8080/mss/web/api/fsi/callService";
                    GlobalVariables.mutualAidHospitalAreaCode = "510106";
                }

                // The patient's insured place is taken from the row being cancelled, not from the
                // last card read.
                GlobalVariables.mutualAidPatientAreaCode = dtSettlInfo.Rows[index]["insuplc_admdvs"].ToString();

                dynamic contentParam = new JObject();
                contentParam.mdtrt_id = dtSettlInfo.Rows[index]["MdtrtID"].ToString();
                contentParam.psn_no = dtSettlInfo.Rows[index]["PersonnelNO"].ToString();
                contentParam.setl_id = dtSettlInfo.Rows[index]["SettlementID"].ToString();
                contentParam.expContent = "";
                JObject jo = new JObject();
                // The dynamic object is cast back to JObject so it can be nested under data.
                jo.Add("data", (JObject)contentParam);
                JObject joOutput1 = center.InvokeCenterServiceOfMutualAid("S2102", jo.ToString());
                if (JsonHelper.parseCenterReturnJson(joOutput1, out errMsg) != 0)
                {
                    return -1;
                }
                else
                {
                    errMsg = joOutput1.ToString();
                    // After success the grid's selection moves, so the cloud cancel that follows
                    // must not use the selection; it reads the row kept in indexOfCancle.
                    dgvSettlInfo.SelectedIndex = dgvSettlInfo.Rows.Count - 1;
                    return 0;
                    
                }

            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 保存共济结算信息至云平台
        /// </summary>
        /// <param name="patInfo">就诊人信息</param>
        /// <param name="centerReturn">共济结算2101接口的返回结果中2级结点output.result的值</param>
        /// <returns></returns>
        private int saveMutualAidSettlementToCloudPlatform(string patInfo, string centerReturn, out string errMsg)
        {
            // Writes the new mutual-aid settlement in two calls: a settlement record with code
            // 09010051, then its detail list with code 09010056. Returns -1 if parsing or the
            // record insert fails; a failed detail insert is only shown in a message box and the
            // method still returns 0.
            errMsg = "";
            try
            {
                // The S2101 response text is parsed whole, and the settlement is read from its
                // output.result node.
                JObject baseInfo = JObject.Parse(centerReturn);
                //共济的结算信息
                JObject settlementInfo =JObject.Parse(JsonHelper.getJsonValue(baseInfo, "output.result"));
                JObject usrInfo = JObject.Parse(patInfo);
              
                //调用云服务器接口
                settlementInfo.Add("cvlserv_pay", 0);
                settlementInfo.Add("hifdm_pay", 0);
                settlementInfo.Add("hifmi_pay", 0);
              
                settlementInfo.Add("act_pay_dedc", 0);
                settlementInfo.Add("acct_mulaid_pay", 0);
                settlementInfo.Add("oth_pay", 0);
                settlementInfo.Add("hifes_pay", 0);
                settlementInfo.Add("fund_pay_sumamt", 0);
                settlementInfo.Add("fulamt_ownpay_amt", 0);
                settlementInfo.Add("hosp_part_amt", 0);
                settlementInfo.Add("inscp_scp_amt", 0);
                settlementInfo.Add("maf_pay", 0);
                settlementInfo.Add("psn_part_amt", 0);
                settlementInfo.Add("pool_prop_selfpay", 0);
                settlementInfo.Add("hifp_pay", 0);
                settlementInfo.Add("overlmt_selfpay", 0);
                settlementInfo.Add("preselfpay_amt", 0);

                // These fields tie the record to the main settlement in dtSettlInfo row 0 and to
                // the interface chosen in the dialog.
                settlementInfo.Add("HospitalDr", GlobalVariables.hospitalDr);
                settlementInfo.Add("admID", dtSettlInfo.Rows[0]["AdmID"].ToString());
                settlementInfo.Add("ValidFlag", 1);
                settlementInfo.Add("BillType", 1);
                settlementInfo.Add("updateUserID", GlobalVariables.operatorNO);
                settlementInfo.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                settlementInfo.Add("billID", dtSettlInfo.Rows[0]["BillID"].ToString());
                settlementInfo.Add("recordID", dtSettlInfo.Rows[0]["RecordID"].ToString());
                settlementInfo.Add("msgid", GlobalVariables.msgid);
                settlementInfo.Add("interfaceDr", GlobalVariables.mutualAidInterfaceDr);
                settlementInfo.Add("admType", dtSettlInfo.Rows[0]["admType"].ToString());
                settlementInfo.Add("insuplc_admdvs", JsonHelper.getJsonValue(usrInfo,"selectedInsuInfo.insuplc_admdvs"));
                settlementInfo.Add("MainSettlementIDOfMutualAid", dtSettlInfo.Rows[0]["SettlementID"].ToString());
                // The counter is raised before use, so with the main settlement and one mutual aid
                // on screen (count 2) the new record gets MutualAidFlag 3; the next getSumamtInfo
                // recounts the value.
                numbersOfMutualAid++;
                settlementInfo.Add("MutualAidFlag", numbersOfMutualAid);
              

                JObject insertFields = new JObject();
                insertFields.Add("code", "09010051"); //增加结算信息 
                JArray arrParams = new JArray();
                arrParams.Add(settlementInfo);
                insertFields.Add("params", arrParams);
                JObject result = (JObject)center.invokeInsuService(insertFields.ToString(), "插入结算信息");
               
               
                if (JsonHelper.parseBusinessJson(result, out errMsg) != 0)
                {

                    return -1;
                }
                
                //用于明细插入
                JObject HospitalDr = new JObject();
                HospitalDr.Add("HospitalDr", GlobalVariables.hospitalDr);
                HospitalDr.Add("InterfaceDr", GlobalVariables.mutualAidInterfaceDr);
                // The detail record is keyed by the new mdtrt_id and setl_id returned by the
                // center, and the whole output.setldetail array is nested as one parameter.
                HospitalDr.Add("MdtrtID", JsonHelper.getJsonValue(baseInfo, "output.result.mdtrt_id"));
                HospitalDr.Add("SettlementID", JsonHelper.getJsonValue(settlementInfo, "setl_id"));
                HospitalDr.Add("AdmID", dtSettlInfo.Rows[0]["AdmID"].ToString());
                HospitalDr.Add("updateUserID", GlobalVariables.operatorNO);

                JArray paramDetails = JArray.Parse(JsonHelper.getJsonValue(baseInfo, "output.setldetail"));
                HospitalDr.Add("setldetail", paramDetails); //结算明细<一对多>

   
                JObject insertDetailFields = new JObject();
                insertDetailFields.Add("code", "09010056"); //创建结算明细
                JArray detailArr = new JArray();
                detailArr.Add(HospitalDr);
                insertDetailFields.Add("params", detailArr);

                JObject resDetail = (JObject)center.invokeInsuService(insertDetailFields.ToString(), "插入结算明细信息");
                if (JsonHelper.parseBusinessJson(resDetail, out errMsg) != 0)
                {
                    MessageBox.Show("插入结算明细信息:" + errMsg);
                }
                
                
                return 0;
            }

            catch (Exception ex)
            {
                errMsg = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 撤销云平台的共济结算信息
        /// </summary>
        /// <param name="centerReturn">共济撤销2102接口的返回结果</param>
        /// <returns></returns>
        private int cancleMutualAidOfCloudPlatform(string centerReturn, out string errMsg)
        {
            // Cancels on the cloud side the row recorded in indexOfCancle, sending its identifiers
            // plus newSetlId, the setl_id found under output.result in the S2102 response. Returns
            // 0, or -1 with the service's or the exception's message.
            errMsg = "";
            try
            {
                // This must follow a successful cancleMutualAid; otherwise the index is -1 or a
                // stale row, and the lookup either throws or targets that row.
                int index = indexOfCancle;


                dynamic settlementFlagInfo = new JObject();
                settlementFlagInfo.admID = dtSettlInfo.Rows[index]["AdmID"].ToString();
                settlementFlagInfo.PersonalNO = dtSettlInfo.Rows[index]["PersonnelNO"].ToString();
                settlementFlagInfo.mdtrt_id= dtSettlInfo.Rows[index]["MdtrtID"].ToString();
                settlementFlagInfo.setl_id = dtSettlInfo.Rows[index]["SettlementID"].ToString();

                JObject baseInfo = JObject.Parse(centerReturn);
                settlementFlagInfo.newSetlId = JsonHelper.getJsonValue(baseInfo, "output.result.setl_id");



                JObject result = (JObject)iris.cancleSettlement(settlementFlagInfo);
                if (JsonHelper.parseBusinessJson(result, out errMsg) != 0)
                {
                    return -1;
                }

                return 0;
            }

            catch (Exception ex)
            {
                errMsg = ex.Message;
                return -1;
            }
        }

        private int getFinalSettlementInfo(out string output)
        {
            // Adds bookkeeping fields from dtSettlInfo row 0 and GlobalVariables to a parsed
            // result object, and returns its JSON in output, or -1 with the exception message.
            output = "";
            try
            {
                //最后的结算信息，保存结算时入库的信息均在此
                JObject settlementInfo = new JObject();
                JObject procOutput =JObject.Parse(JsonHelper.getJsonValue(settlementInfo, "output.result"));
                procOutput.Add("HospitalDr", GlobalVariables.hospitalDr);
                procOutput.Add("admID", dtSettlInfo.Rows[0]["Adm_Dr"].ToString());
                procOutput.Add("ValidFlag", 1);
                procOutput.Add("BillType", 1);
                procOutput.Add("updateUserID", GlobalVariables.operatorNO);
                procOutput.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                procOutput.Add("billID", dtSettlInfo.Rows[0]["BillID"].ToString());
                procOutput.Add("recordID", dtSettlInfo.Rows[0]["RecordID"].ToString());
                procOutput.Add("msgid", GlobalVariables.msgid);
                procOutput.Add("interfaceDr", GlobalVariables.interfaceDr);
                procOutput.Add("admType", dtSettlInfo.Rows[0]["admType"].ToString());
                procOutput.Add("insuplc_admdvs", GlobalVariables.patientAreaCode);
                procOutput.Add("MainSettlementIDOfMutualAid", dtSettlInfo.Rows[0]["SettlementID"].ToString());
                // Carries the mutual-aid count as left by the last reload or insert.
                procOutput.Add("MutualAidFlag", numbersOfMutualAid);
                output = procOutput.ToString();
                return 0;
            }

            catch (Exception ex)
            {
                output = ex.Message;
                return -1;
            }

        }

        private void btMutualAid_Click(object sender, EventArgs e)
        {
           
            // Adds one mutual-aid settlement: the chooser picks the amounts and the interface, the
            // card is read, S2101 settles, the result is saved to the cloud and both grids reload;
            // the first failing step shows its message and stops the rest.
            string errMsg = "";
            try
            {
                string patInfo ;

                string selectHospitalCode = "S2101";

                MutualAidChooser mac = new MutualAidChooser();
               
                if (mac.ShowDialog() == DialogResult.OK)
                {
                    mutualAidPay = mac.mutualAidPay;
                    relation = mac.relation;
                    set_flag = mac.set_flag;
                    // The chooser's combo box is bound to a DataTable, and the row at the selected
                    // index supplies CenterURL, AreaCode and ID.
                    int index = mac.cbxInterface.SelectedIndex;
                    DataTable dt = (DataTable)mac.cbxInterface.DataSource;

                    // Only the third entry gets a fixed patient area code and every other choice
                    // clears it; mutualAid later replaces this value with the insured place from
                    // the card read.
                    if (index == 2)
                    {
                        GlobalVariables.patientAreaCode = "519900";
                    }
                    else
                    {
                        GlobalVariables.patientAreaCode = ""; /*默认参保地和医院参保地一致，如果不一致请刷本地医保卡或医保凭证*/
                            
                    }
                    
                    GlobalVariables.mutualAidCenterURL = dt.Rows[index]["CenterURL"].ToString();
                    GlobalVariables.mutualAidHospitalAreaCode = dt.Rows[index]["AreaCode"].ToString();
                    // ID must parse as an integer, or the handler stops in its catch.
                    GlobalVariables.mutualAidInterfaceDr= int.Parse(dt.Rows[index]["ID"].ToString());


                }
                else
                {
                    MessageBox.Show("收款员取消共济结算！");
                    return;
                }




                HisBusiness hisBusiness = new HisBusiness();
                // The card read takes the URL just set from the chooser; on failure patInfo
                // carries the error message.
                if (hisBusiness.MutualAidReadCard(selectHospitalCode, out patInfo, GlobalVariables.mutualAidCenterURL) != 0)
                {
                    MessageBox.Show(patInfo);
                    return;
                }



                // The S2101 output is passed on as the center return for the cloud save.
                if (mutualAid(patInfo, out string output) != 0)
                {
                    MessageBox.Show(output);
                    return;
                }
                if (saveMutualAidSettlementToCloudPlatform(patInfo, output, out errMsg) != 0)
                {
                    MessageBox.Show(errMsg);
                    return;
                }
                // Detail is reloaded before the summary, as in the constructors, because the
                // summary is computed from it.
                if (getSettlInfo(out errMsg) != 0)
                {
                    MessageBox.Show(errMsg);
                    return;
                }
                if(getSumamtInfo(out errMsg) != 0)
                {
                    MessageBox.Show(errMsg);
                    return;
                }

                MessageBox.Show("共济结算成功！");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }

        private void btCancleMutualAid_Click(object sender, EventArgs e)
        {
            // Cancels the selected mutual-aid settlement at the center, then on the cloud side for
            // the same row, then reloads both grids; the center step's output becomes the cloud
            // step's input.
            string errMsg = "";
            try
            {

                if (cancleMutualAid(out string output) != 0)
                {
                    MessageBox.Show(output);
                    return;
                }
                if (cancleMutualAidOfCloudPlatform(output, out errMsg) != 0)
                {
                    MessageBox.Show(errMsg);
                    return;
                }
                if (getSettlInfo(out errMsg) != 0)
                {
                    MessageBox.Show(errMsg);
                    return;
                }
                if (getSumamtInfo(out errMsg) != 0)
                {
                    MessageBox.Show(errMsg);
                    return;
                }

                MessageBox.Show("撤销共济成功！");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btYes_Click(object sender, EventArgs e)
        {
           
            // Maps summary row 0, already adjusted by getSumamtInfo, onto center-style field
            // names, stores the JSON in finalSettlementInfo and closes with OK; a missing column
            // or an empty dtSumumt shows the exception and keeps the dialog open.
            try
            {
                JObject settlementInfo = new JObject();
                settlementInfo.Add("setl_time", dtSumumt.Rows[0]["SettlementTime"].ToString());//结算时间
                settlementInfo.Add("cvlserv_pay", dtSumumt.Rows[0]["CivilserviceAllowancePay"].ToString());//公务员医疗补助资金支出 
                settlementInfo.Add("hifdm_pay", dtSumumt.Rows[0]["HealthInsurancePay"].ToString());//基本医疗保险统筹基金支出
                settlementInfo.Add("cvlserv_flag", dtSumumt.Rows[0]["CivilserviceAllowancePay"].ToString());//公务员标志
                settlementInfo.Add("med_type", dtSumumt.Rows[0]["MedicalType"].ToString());//医疗类别
                settlementInfo.Add("brdy", dtSumumt.Rows[0]["BirthDay"].ToString());//出生日期
                settlementInfo.Add("naty", dtSumumt.Rows[0]["Nation"].ToString());//民族
                settlementInfo.Add("psn_cash_pay", dtSumumt.Rows[0]["PersonCashPay"].ToString());//个人现金支付
                settlementInfo.Add("certno", dtSumumt.Rows[0]["CertificateNO"].ToString());//证件号码
                settlementInfo.Add("hifmi_pay", dtSumumt.Rows[0]["SeriousIllnessPay"].ToString());//大额医疗补助基金支出
                settlementInfo.Add("psn_no", dtSumumt.Rows[0]["PersonnelNO"].ToString());//人员编号
                settlementInfo.Add("act_pay_dedc", dtSumumt.Rows[0]["ActualPayDeductible"].ToString());//实际支付起付线
                settlementInfo.Add("mdtrt_cert_type", dtSumumt.Rows[0]["MdtrtCertType"].ToString());//就诊凭证类型
                settlementInfo.Add("balc", dtSumumt.Rows[0]["Balance"].ToString());//余额
                settlementInfo.Add("medins_setl_id", dtSumumt.Rows[0]["OrganSettlementID"].ToString());//医药机构结算ID
                settlementInfo.Add("psn_cert_type", dtSumumt.Rows[0]["CertificateType"].ToString());//人员证件类型
                settlementInfo.Add("acct_mulaid_pay", dtSumumt.Rows[0]["AccountMutualAidAmount"].ToString());//个人账户共济金额
                settlementInfo.Add("clr_way", dtSumumt.Rows[0]["ClearingWay"].ToString());//清算方式
                settlementInfo.Add("hifob_pay", dtSumumt.Rows[0]["LargeExpensesSupplementPay"].ToString());//大额医疗费用补助基金支出
                settlementInfo.Add("oth_pay", dtSumumt.Rows[0]["OtherPay"].ToString());//其他支出
                settlementInfo.Add("medfee_sumamt", dtSumumt.Rows[0]["Sumamt"].ToString());//医疗费总额
                settlementInfo.Add("hifes_pay", dtSumumt.Rows[0]["EnterpriseSupplementPay"].ToString());//企业补充医疗保险基金支出
                settlementInfo.Add("gend", dtSumumt.Rows[0]["Gender"].ToString());//性别
                settlementInfo.Add("mdtrt_id", dtSumumt.Rows[0]["MdtrtID"].ToString());//医疗服务ID
                settlementInfo.Add("acct_pay", dtSumumt.Rows[0]["AccountPaySumamt"].ToString());//个人账户支付
                settlementInfo.Add("fund_pay_sumamt", dtSumumt.Rows[0]["FundPaySumamt"].ToString());//基金支付总额
                settlementInfo.Add("fulamt_ownpay_amt", dtSumumt.Rows[0]["OwnPayAmount"].ToString());//全自费金额
                settlementInfo.Add("hosp_part_amt", dtSumumt.Rows[0]["HospitalPartAmount"].ToString());//医院承担部分
                settlementInfo.Add("setl_id", dtSumumt.Rows[0]["SettlementID"].ToString());////清结算ID
                settlementInfo.Add("inscp_scp_amt", dtSumumt.Rows[0]["InPolicyRangeAmount"].ToString());//符合政策范围金额
                settlementInfo.Add("insutype", dtSumumt.Rows[0]["InsuranceType"].ToString());//险种类型
                settlementInfo.Add("maf_pay", dtSumumt.Rows[0]["MedicalAssistPay"].ToString());//医疗救助基金支出
                settlementInfo.Add("psn_name", dtSumumt.Rows[0]["PatientName"].ToString());//患者姓名
                settlementInfo.Add("psn_part_amt", dtSumumt.Rows[0]["PersonPaySumamt"].ToString());//个人负担总金额
                settlementInfo.Add("clr_optins", dtSumumt.Rows[0]["ClearingOrgan"].ToString());//清算经办机构
                settlementInfo.Add("pool_prop_selfpay", dtSumumt.Rows[0]["HealthInsuranceRatio"].ToString());//基本医疗保险统筹基金支付比例
                settlementInfo.Add("psn_type", dtSumumt.Rows[0]["PersonType"].ToString());//人员类别
                settlementInfo.Add("hifp_pay", dtSumumt.Rows[0]["HealthInsurancePay"].ToString());//医疗保险统筹支付金额
                settlementInfo.Add("overlmt_selfpay", dtSumumt.Rows[0]["OverLimitAmount"].ToString());//超限价金额
                settlementInfo.Add("preselfpay_amt", dtSumumt.Rows[0]["PreSelfPayAmount"].ToString());//先行自付金额
                settlementInfo.Add("age", dtSumumt.Rows[0]["Age"].ToString());//年龄
                settlementInfo.Add("clr_type", dtSumumt.Rows[0]["ClearingType"].ToString());//清算类别

                settlementInfo.Add("HospitalDr", GlobalVariables.hospitalDr);
                settlementInfo.Add("admID", dtSumumt.Rows[0]["AdmID"].ToString());
                settlementInfo.Add("ValidFlag", dtSumumt.Rows[0]["ValidFlag"].ToString());
                settlementInfo.Add("BillType", dtSumumt.Rows[0]["BillType"].ToString());
                settlementInfo.Add("updateUserID", GlobalVariables.operatorNO);
                settlementInfo.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                settlementInfo.Add("billID", dtSumumt.Rows[0]["BillID"].ToString());
                settlementInfo.Add("recordID", dtSumumt.Rows[0]["RecordID"].ToString());
                settlementInfo.Add("msgid", dtSumumt.Rows[0]["msgid"].ToString());
                settlementInfo.Add("interfaceDr", dtSumumt.Rows[0]["InterfaceDr"].ToString());
                settlementInfo.Add("admType", dtSumumt.Rows[0]["admType"].ToString());
                settlementInfo.Add("insuplc_admdvs", dtSumumt.Rows[0]["insuplc_admdvs"].ToString());
                // Uses the summary's own SettlementID, because the summary row is the main
                // settlement.
                settlementInfo.Add("MainSettlementIDOfMutualAid", dtSumumt.Rows[0]["SettlementID"].ToString());
                finalSettlementInfo = settlementInfo.ToString();
                // DialogResult is set before Close so that a caller of ShowDialog sees OK.
                this.DialogResult = DialogResult.OK;
                GlobalVariables.writeLog("finalSettlementInfo", finalSettlementInfo, "");
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btNO_Click(object sender, EventArgs e)
        {
            // finalSettlementInfo is left unchanged, so callers must check DialogResult before
            // reading it.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btQuerySettlInfo_Click(object sender, EventArgs e)
        {
            // Both loads run even if the first fails; the summary then works from whatever
            // dtSettlInfo held before, or fails if it was never loaded.
            this.settlementID = this.tbMainSettlID.Text;
            if (getSettlInfo(out string output) != 0)
            {
                MessageBox.Show(output);
            }
            if (getSumamtInfo(out output) != 0)
            {
                MessageBox.Show(output);
            }
        }
    }
}
