/*
 * Reads a patient's insurance card and returns one JSON reply that combines the card data, the
 * center's personal-insurance record and the insurance record the cashier picks. GetPatientInfo
 * first runs Init on the same input. It then branches on businessType, where outpatient (M1) and
 * inpatient (Z1) follow the same path. A card chooser is shown, the WelriRenCom control reads the
 * card, and the card fields are copied into the shared GlobalVariables. Those fields go into
 * transaction 1101 at the center, and the reply is converted by insurance service 09010054 and
 * shown in PatientInsuInfo. Status travels between the steps in the shared errorCode and
 * errorMessage fields, and the finally block logs InParam with ret on every exit.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using MedicalInsurance.Common;
using MedicalInsurance.Helper;
using MedicalInsurance.Forms;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System.IO.Ports;


namespace SolbeRix
{
    public partial class InsuBusiness : SolbeRix.IInsuBusiness
    {
        /// <summary>
        /// Builds its reply from the 1101 center result, adding certInfo and, when the cashier
        /// confirms, selectedInsuInfo, then wraps it with getIrisReturnJson. Failures become
        /// exception JSON instead.
        /// </summary>
        public string GetPatientInfo(string InParam)
        {
            // Stays empty for an unhandled businessType and is what the finally block logs, so
            // exits that return without assigning it log an empty result.
            string ret = "";
            // Receives an independent copy of the card data, which is later inserted into the
            // reply as certInfo.
            JObject joCertInfo = new JObject();

            try
            {
                // 初入时先获取行政区划代码等信息
                JObject joInitParams = JObject.Parse(this.Init(InParam));
                // A nonzero result means Init failed, and the reason arrives in the shared
                // errorMessage field through the out parameter.
                int iRet = JsonHelper.parseBusinessJson(joInitParams, out errorMessage);
                if (iRet != 0)
                {
                    // Returns code -100 under the "Business.Download" label. The message box that
                    // follows blocks the caller until it is dismissed.
                    ret = JsonHelper.getIrisExceptionJson(-100, "Business.Download", "初始化失败：" + errorMessage).ToString();
                    MessageBox.Show("初始化失败：" + errorMessage);
                    return ret;
                }

                // If businessType is absent, the indexer yields null and the ToString call throws,
                // so the outer catch returns a -100 exception reply.
                JObject joGlobal = JObject.Parse(InParam);

                // Only M1 (outpatient) and Z1 (inpatient) are handled. Any other businessType
                // falls through past the switch and returns an empty string.
                switch (joGlobal["businessType"].ToString())
                {
                    case "M1":
                        {
                            // The chooser's dialog result is not checked, so the card read that
                            // follows runs however the dialog closes.
                            Forms.ChooseCard frmCC = new Forms.ChooseCard();
                            frmCC.ShowDialog();

                            WelriRenCom com = new WelriRenCom();
                            // Parameters are built for control code 2207A, and the same code is
                            // passed to Call. Init must run on the control before Call.
                            JObject param = GlobalVariables.setWelriRenParam("2207A");
                            string outJson = string.Empty;
                            com.Init();
                            com.Call("2207A", param.ToString(), out outJson);
                            JObject ReInfo = JObject.Parse(outJson);
                            // The control reports success as code 1. A non-numeric code makes
                            // int.Parse throw, which ends in the outer catch.
                            errorCode = int.Parse(ReInfo["code"].ToString());
                            errorMessage = ReInfo["message"].ToString();
                            if (errorCode != 1)
                            {
                                // The outpatient branch returns the whole control reply as data,
                                // while the inpatient branch passes only the message text.
                                return JsonHelper.getIrisReturnJson(-100, "调用银海控件失败！", ReInfo).ToString();
                            }

                            JObject retData = JObject.FromObject(ReInfo["data"]);

                            // DeepClone detaches certInfo from retData, so the reply holds its own
                            // copy of the card fields.
                            joCertInfo = (JObject)retData.DeepClone();

                            // Card fields are stored in shared state for the 1101 request below
                            // and for later calls. A missing key makes ToString throw on null,
                            // which the outer catch handles.
                            GlobalVariables.insuplc_admdvs = retData["insuplc_admdvs"].ToString();
                            GlobalVariables.mdtrt_cert_type = retData["mdtrt_cert_type"].ToString();
                            GlobalVariables.mdtrt_cert_no = retData["mdtrt_cert_no"].ToString();
                            GlobalVariables.psn_cert_type = retData["psn_cert_type"].ToString();
                            GlobalVariables.certno = retData["certno"].ToString();
                            GlobalVariables.psn_name = retData["psn_name"].ToString();
                            GlobalVariables.card_sn = retData["card_sn"].ToString();
                            GlobalVariables.card_token = retData["card_token"].ToString();
                            // 调用1101
                            dynamic jo1101 = new JObject();
                            dynamic data1101 = new JObject();
                            data1101.mdtrt_cert_type = GlobalVariables.mdtrt_cert_type;
                            data1101.mdtrt_cert_no = GlobalVariables.mdtrt_cert_no;
                            data1101.card_sn = GlobalVariables.card_sn;
                            // The start time is deliberately sent empty.
                            data1101.begntime = "";
                            data1101.psn_cert_type = GlobalVariables.psn_cert_type;
                            data1101.certno = GlobalVariables.certno;
                            data1101.psn_name = GlobalVariables.psn_name;
                            dynamic joExpContent = new JObject();
                            joExpContent.card_token = GlobalVariables.card_token;
                            // The card token is nested under expContent, and the request has the
                            // shape {data:{..., expContent:{card_token}}}.
                            data1101.Add("expContent", JObject.FromObject(joExpContent));
                            jo1101.Add("data", JObject.FromObject(data1101));

                            InvokeHelper ihelper1101 = new InvokeHelper();
                            JObject joRet1101 = ihelper1101.InvokeCenterService("1101", jo1101.ToString());
                            // Only infcode "0" counts as success. On failure errorCode becomes
                            // -100, but execution still falls to the certInfo insertion and
                            // returns the center reply.
                            if (joRet1101["infcode"].ToString() != "0")
                            {
                                errorCode = -100;
                                errorMessage = "调用1101失败！";
                            }
                            else
                            {
                                JObject joRetData = JObject.FromObject(joRet1101["output"]);
                                // Only the outpatient branch stores psn_no, which it reads through
                                // the dotted path baseinfo.psn_no.
                                GlobalVariables.psn_no = JsonHelper.getJsonValue(joRetData, "baseinfo.psn_no");
                                // Builds {code:"09010054", params:[{hospitalDr, interfaceDr,
                                // output}]} so the insurance service can translate the codes in
                                // the center's output.
                                JArray ja = new JArray();
                                JObject jo1 = new JObject();
                                jo1.Add("hospitalDr", GlobalVariables.hospitalDr);
                                jo1.Add("interfaceDr", GlobalVariables.interfaceDr);
                                jo1.Add("output", joRetData);
                                ja.Add(jo1);
                                JObject jo2 = new JObject();
                                jo2.Add("code", "09010054");
                                jo2.Add("params", ja);
                                InvokeHelper ihelper = new InvokeHelper();
                                JObject iData = ihelper.invokeInsuService(jo2.ToString(), "患者信息编码转换");
                                // The dialog shows the converted record, and joSelectedInsuInfo
                                // holds the cashier's choice when OK is pressed.
                                PatientInsuInfo piInfo = new PatientInsuInfo(iData);
                                try
                                {
                                    if (piInfo.ShowDialog() == DialogResult.OK)
                                    {
                                        // Both insertions go in front of "output". After the certInfo
                                        // insertion below the reply order is selectedInsuInfo, certInfo, output.
                                        joRet1101.Property("output").AddBeforeSelf(new JProperty("selectedInsuInfo", piInfo.joSelectedInsuInfo));
                                    }
                                    else
                                    {
                                        // Cancelling returns code -1 with no certInfo or center
                                        // data.
                                        ret = JsonHelper.getIrisExceptionJson(-1, "门诊读卡", "收款员取消读卡").ToString();
                                        return ret;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // In the outpatient branch, a dialog exception is shown with a
                                    // "33:" prefix and processing continues without
                                    // selectedInsuInfo. The inpatient branch has no inner catch.
                                    MessageBox.Show("33:" + ex.Message);
                                }
                                // This branch is only reached when infcode is "0", so a successful
                                // read returns code 0. The card control above uses 1 for
                                // success instead.
                                errorCode = int.Parse(joRet1101["infcode"].ToString());
                                // A successful read therefore reports infcode 0 with the center's
                                // err_msg text.
                                errorMessage = joRet1101["err_msg"].ToString();
                            }
                            // Runs on both 1101 success and failure. If the reply has no "output"
                            // property, Property returns null and the insertion throws into the
                            // outer catch.
                            joRet1101.Property("output").AddBeforeSelf(new JProperty("certInfo", joCertInfo));
                            // Assigning ret here lets the finally block log the actual reply.
                            return ret = JsonHelper.getIrisReturnJson(errorCode, errorMessage, joRet1101).ToString();
                        }
                    case "Z1":
                        {
                            //住院登记读卡
                            Forms.ChooseCard frmCC = new Forms.ChooseCard();
                            frmCC.ShowDialog();

                            WelriRenCom com = new WelriRenCom();
                            // The shared business type is set to "01103" before the control
                            // parameters are built, and it stays set after the call.
                            GlobalVariables.business_type = "01103";
                            // The inpatient branch calls the card control with code 1101 instead
                            // of 2207A.
                            JObject param = GlobalVariables.setWelriRenParam("1101");
                            string outJson = String.Empty;
                            com.Init();
                            com.Call("1101", param.ToString(), out outJson);
                            // The raw control exchange is logged before parsing, so a malformed
                            // reply is still recorded.
                            GlobalVariables.writeLog("1101COM", param.ToString(), outJson);
                            JObject ReInfo = JObject.Parse(outJson);
                            errorCode = int.Parse(ReInfo["code"].ToString());
                            errorMessage = ReInfo["message"].ToString();
                            if (errorCode != 1)
                            {
                                // Unlike the outpatient branch, only errorMessage goes into the
                                // exception reply.
                                return JsonHelper.getIrisExceptionJson(-100, "调用银海控件失败！", errorMessage).ToString();
                            }
                            JObject retData = JObject.FromObject(ReInfo["data"]);

                            joCertInfo = (JObject)retData.DeepClone();

                            // Only the inpatient branch also stores the insured area code as
                            // patientAreaCode.
                            GlobalVariables.patientAreaCode = retData["insuplc_admdvs"].ToString();
                            GlobalVariables.insuplc_admdvs = retData["insuplc_admdvs"].ToString();
                            GlobalVariables.mdtrt_cert_type = retData["mdtrt_cert_type"].ToString();
                            GlobalVariables.mdtrt_cert_no = retData["mdtrt_cert_no"].ToString();
                            GlobalVariables.psn_cert_type = retData["psn_cert_type"].ToString();
                            GlobalVariables.certno = retData["certno"].ToString();
                            GlobalVariables.psn_name = retData["psn_name"].ToString();
                            GlobalVariables.card_sn = retData["card_sn"].ToString();
                            GlobalVariables.card_token = retData["card_token"].ToString();


                            // 调用1101
                            dynamic jo1101 = new JObject();
                            dynamic data1101 = new JObject();
                            data1101.mdtrt_cert_type = GlobalVariables.mdtrt_cert_type;
                            data1101.mdtrt_cert_no = GlobalVariables.mdtrt_cert_no;
                            data1101.card_sn = GlobalVariables.card_sn;
                            data1101.begntime = "";
                            data1101.psn_cert_type = GlobalVariables.psn_cert_type;
                            data1101.certno = GlobalVariables.certno;
                            data1101.psn_name = GlobalVariables.psn_name;
                            dynamic joExpContent = new JObject();
                            joExpContent.card_token = GlobalVariables.card_token;
                            data1101.Add("expContent", JObject.FromObject(joExpContent));
                            jo1101.Add("data", JObject.FromObject(data1101));

                            InvokeHelper ihelper1101 = new InvokeHelper();
                            string inputParam = GlobalVariables.SetJsonParam("1101", jo1101.ToString());
                            JObject joRet1101 = ihelper1101.InvokeCenterService("1101", jo1101.ToString());

                            if (joRet1101["infcode"].ToString() != "0")
                            {
                                errorCode = -100;
                                errorMessage = "调用1101失败！";
                            }
                            else
                            {
                                // Re-parses the output text into a separate JObject. If output is
                                // not a JSON object, Parse throws into the outer catch.
                                string sOutput = joRet1101["output"].ToString();
                                JObject joRetData = JObject.Parse(sOutput);
                                JArray ja = new JArray();
                                JObject jo1 = new JObject();
                                jo1.Add("hospitalDr", GlobalVariables.hospitalDr);
                                jo1.Add("interfaceDr", GlobalVariables.interfaceDr);
                                jo1.Add("output", joRetData);
                                ja.Add(jo1);
                                JObject jo2 = new JObject();
                                jo2.Add("code", "09010054");
                                jo2.Add("params", ja);
                                InvokeHelper ihelper = new InvokeHelper();
                                JObject iData = ihelper.invokeInsuService(jo2.ToString(), "患者信息编码转换");
                                PatientInsuInfo piInfo = new PatientInsuInfo(iData);
                                // Without an inner try, an exception from this dialog ends in the
                                // outer catch as a -100 reply.
                                if (piInfo.ShowDialog() == DialogResult.OK)
                                {
                                    joRet1101.Property("output").AddBeforeSelf(new JProperty("selectedInsuInfo", piInfo.joSelectedInsuInfo));
                                }
                                else
                                {
                                    ret = JsonHelper.getIrisExceptionJson(-1, "住院读卡", "收款员取消读卡").ToString();
                                    return ret;
                                }
                                // Reaching this point means infcode was "0", so errorCode becomes
                                // 0.
                                errorCode = int.Parse(joRet1101["infcode"].ToString());
                                errorMessage = joRet1101["err_msg"].ToString();
                            }
                            joRet1101.Property("output").AddBeforeSelf(new JProperty("certInfo", joCertInfo));
                            return ret = JsonHelper.getIrisReturnJson(errorCode, errorMessage, joRet1101).ToString();
                        }
                }

                return ret;
            }
            catch (Exception e)
            {
                // Any exception, including parse and null-access errors above, becomes a -100
                // reply carrying the exception message.
                JObject joEx = JsonHelper.getIrisExceptionJson(-100, "GetPatientInfo", e.Message);
                ret = joEx.ToString();
                return ret;
            }
            finally {
                // Runs on every return path, including after the catch, and logs the input
                // together with the ret variable.
                GlobalVariables.writeLog("GetPatientInfo", InParam, ret);
            }
        }
    }
}
