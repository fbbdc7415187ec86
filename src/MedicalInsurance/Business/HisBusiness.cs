/*
 * Reads an insurance card through a third-party component and sends the card data to the insurance
 * center's service "1101". The returned person data is converted through service "09010054", and
 * the cashier picks a record in a dialog before the combined JSON is returned. readCard stores the
 * card fields in GlobalVariables and calls the regular center. MutualAidReadCard must first sign
 * in to the mutual-aid center with MutualAidSignIn (service "9001"), which stores the sign number
 * globally, and then calls the mutual-aid center. checkName fetches the HIS patient record through
 * GetHisPatBaseInfo and compares names. Every method reports 0 for success, a nonzero code for
 * failure, and passes its message or data back through an out parameter.
 */
using SolbeRix;
using MedicalInsurance.Common;
using MedicalInsurance.Helper;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System;
using System.Management;

namespace MedicalInsurance.Business
{
    partial class HisBusiness
    {
        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int readCard(string funNO, out string outParam)
        {
            outParam = "";
            string inputParam = "";
            try
            {
                //获取第三方输出参数
                WelriRenCom obj = new WelriRenCom();
                // The component input is built for the function number given, and that same number
                // is then passed to Call.
                JObject joInput = GlobalVariables.setWelriRenParam(funNO);
                string sOutput = string.Empty;
                obj.Init();
                obj.Call(funNO, joInput.ToString(), out sOutput);
                JObject joSYParamOutput = JObject.Parse(sOutput);
                // If "code" is missing or not an integer, the exception is caught below and the
                // method returns -1 with an "异常：" message.
                int code = int.Parse(joSYParamOutput["code"].ToString());
                string message = joSYParamOutput["message"].ToString();
                // Only code 1 counts as success. A component failure returns positive 1 rather
                // than -1, with the component's whole reply wrapped under code -100, so callers
                // can tell it apart from center-side failures.
                if (code != 1)
                {
                    outParam = JsonHelper.getIrisReturnJson(-100, "调用银海控件失败！", joSYParamOutput).ToString();
                    return 1;
                }
                JObject joYXDatainfo = JObject.FromObject(joSYParamOutput["data"]);
                // These globals are overwritten as soon as the component succeeds, before the
                // center call, so they hold this card even if a later step fails or the cashier
                // cancels.
                GlobalVariables.insuplc_admdvs = joYXDatainfo["insuplc_admdvs"].ToString();
                GlobalVariables.mdtrt_cert_type = joYXDatainfo["mdtrt_cert_type"].ToString();
                GlobalVariables.mdtrt_cert_no = joYXDatainfo["mdtrt_cert_no"].ToString();
                GlobalVariables.psn_cert_type = joYXDatainfo["psn_cert_type"].ToString();
                GlobalVariables.certno = joYXDatainfo["certno"].ToString();
                GlobalVariables.psn_name = joYXDatainfo["psn_name"].ToString();
                GlobalVariables.card_sn = joYXDatainfo["card_sn"].ToString();
                GlobalVariables.card_token = joYXDatainfo["card_token"].ToString();

                dynamic joOut = new JObject();
                dynamic joPsnInfo = new JObject();
                joPsnInfo.mdtrt_cert_type = GlobalVariables.mdtrt_cert_type;
                joPsnInfo.mdtrt_cert_no = GlobalVariables.mdtrt_cert_no;
                joPsnInfo.card_sn = GlobalVariables.card_sn;
                // begntime is always sent empty.
                joPsnInfo.begntime = "";
                joPsnInfo.psn_cert_type = GlobalVariables.psn_cert_type;
                joPsnInfo.certno = GlobalVariables.certno;            //比对信息使用个人身份证号码，非医保平台发卡身份证号码
                joPsnInfo.psn_name = GlobalVariables.psn_name;
                dynamic joExpContent = new JObject();
                joExpContent.card_token = GlobalVariables.card_token;
                // The card token travels in a nested expContent object inside data, giving the
                // request body {"data":{...,"expContent":{"card_token":...}}}.
                joPsnInfo.Add("expContent", JObject.FromObject(joExpContent));
                joOut.Add("data", JObject.FromObject(joPsnInfo));

                InvokeHelper insuFace = new InvokeHelper();
                JObject joComInfo = insuFace.InvokeCenterService("1101", joOut.ToString());
                // infcode is compared as text, so only a value that prints as "0" is treated as
                // success.
                if (joComInfo["infcode"].ToString() != "0")//不为0即为调用非正常状态
                {
                    // This failure returns plain text, not the JSON envelope used by the other
                    // failure paths.
                    outParam = "调用1101失败！ ";
                    return -1;
                }

                string output = joComInfo["output"].ToString();
                // The output node is re-parsed from its string form, so joOutput is a separate
                // object and later edits to joComInfo do not reach it.
                JObject joOutput = JObject.Parse(output);

                #region 增加患者信息选择加载页面
                //调用医保接口进行人员信息数据交换
                JArray joParamsArr = new JArray();
                // Conversion request shape:
                // {"code":"09010054","params":[{"hospitalDr":...,"interfaceDr":...,"output":{...}}]}.
                JObject joParams = new JObject();
                joParams.Add("hospitalDr", GlobalVariables.hospitalDr);
                joParams.Add("interfaceDr", GlobalVariables.interfaceDr);
                joParams.Add("output", joOutput);
                joParamsArr.Add(joParams);

                JObject joRecipe = new JObject();
                joRecipe.Add("code", "09010054");
                joRecipe.Add("params", joParamsArr);
                InvokeHelper invokeForm = new InvokeHelper();
                JObject ret = invokeForm.invokeInsuService(joRecipe.ToString(), "患者信息编码转换");

                //展示选择结果页面
                Forms.PatientInsuInfo infoSelect = new Forms.PatientInsuInfo(ret);
                // OK keeps the dialog's selection. Any other result, such as closing the window,
                // is treated as the cashier cancelling.
                if (infoSelect.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // AddBeforeSelf places selectedInsuInfo directly ahead of "output" in the
                    // center response. The property must exist, which the read above already
                    // required.
                    joComInfo.Property("output").AddBeforeSelf(new JProperty("selectedInsuInfo", infoSelect.joSelectedInsuInfo));
                    infoSelect.Dispose();
                }
                else
                {
                    infoSelect.Dispose();
                    outParam = JsonHelper.getIrisExceptionJson(-1, "读卡", "收款员取消读卡").ToString();
                    return -1;
                }
                #endregion
                // The whole center response is returned, including infcode and other envelope
                // fields, not just the output node.
                outParam = joComInfo.ToString();
                // inputParam is never assigned after initialisation, so the log records an empty
                // input.
                GlobalVariables.writeLog("readCard", inputParam, outParam);
                return 0;
            }
            catch (Exception ex)
            {
                // The exception message is returned as plain text, with code -1.
                outParam = "异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 调用HIS的查询病人基本信息接口
        /// </summary>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int GetHisPatBaseInfo(out string errMsg)
        {
            errMsg = "";
            try
            {
                dynamic objInput = new JObject();
                // admDr must already be set globally; it identifies the admission whose patient is
                // looked up.
                objInput.admID = GlobalVariables.admDr;
                InvokeHelper invokeHisSer = new InvokeHelper();
                // HIS service "05110021" is called with {admID} wrapped in the standard service
                // envelope.
                JObject objRtn = invokeHisSer.invokeHISService(JsonHelper.getIrisServiceInparamBaseJson("05110021", objInput).ToString(), "获取HIS患者基本信息");
                if (JsonHelper.parseBusinessJson(objRtn, out errMsg) != 0)
                {
                    // parseBusinessJson's message is kept, with a prefix added to it.
                    errMsg = "获取HIS患者基本信息失败，请联系管理员！" + errMsg;
                    return -1;
                }

                // On success errMsg carries the full HIS response JSON rather than an error, and
                // checkName parses it from there.
                errMsg = objRtn.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "GetHisPatBaseInfo异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 校验姓名
        /// </summary>
        /// <param name="insuName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int checkName(string insuName, out string errMsg)
        {
            try
            {
                errMsg = "";
                string hisPatInfo = "";
                // The same out string holds either the error text or the patient JSON, depending
                // on the return value.
                if (GetHisPatBaseInfo(out hisPatInfo) != 0)
                {
                    errMsg = hisPatInfo;
                    return -1;
                }
                JObject objHisPatInfo = JObject.Parse(hisPatInfo);
                // The HIS name is read from the path result.patName.
                string hisPatName = JsonHelper.getJsonValue(objHisPatInfo, "result.patName");
                // Leading and trailing spaces are ignored, but otherwise the names must match
                // exactly, so "A " equals "A" while any inner difference fails.
                if (hisPatName.Trim() != insuName.Trim())
                {
                    errMsg = "患者姓名(" + hisPatName + ")与参保人姓名(" + insuName + ")不一致，请检查！";
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "核对HIS与医保平台姓名一致性发生异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 共济签到
        /// </summary>
        /// <param name="joRtn"></param>
        /// <returns></returns>
        public int MutualAidSignIn(out JObject joRtn)
        {
            string output = "";
            try
            {
                //签到
                dynamic joIn = new JObject();
                dynamic joSignin = new JObject();
                joIn.opter_no = GlobalVariables.operatorNO;
                Common.Common common = new Common.Common();
                joIn.mac = common.GetMAC();
                joIn.ip = common.GetIP();
                joSignin.signin = joIn;
                InvokeHelper invokeForm = new InvokeHelper();
                // The reply is kept as a string so the catch block can include whatever raw output
                // was received in err_msg.
                output = invokeForm.InvokeCenterServiceOfMutualAid("9001", joSignin.ToString()).ToString();
                GlobalVariables.writeLog("共济加密" + output);
                joRtn = JObject.Parse(output);
                // On success the sign number is stored globally for later mutual-aid calls. When
                // infcode is not "0", -1 is returned and joRtn holds the center's own reply.
                if (joRtn["infcode"].ToString() == "0")
                {
                    GlobalVariables.mutualAidSignNO = joRtn["output"]["signinoutb"]["sign_no"].ToString();
                    return 0;
                }
                return -1;
            }
            catch (Exception ex)
            {
                // An exception, including a parse or missing-field error, returns -2 with a
                // synthetic {infcode:-1, err_msg} object. err_msg is empty apart from ex.Message
                // if the call itself never returned.
                joRtn = new JObject();
                joRtn.Add("infcode", -1);
                joRtn.Add("err_msg", output + ex.Message);
                return -2;
            }
        }

        /// <summary>
        /// 共济服务物理凭证读卡
        /// </summary>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int MutualAidReadCard(string funNO, out string outParam, string centerUrl)
        {
            outParam = "";
            string inputParam = "";

            //签到
            JObject joCal;
            // Sign-in runs before the try block and must return 0 before the card is read. Any
            // other result is logged and reported as a "签到异常" JSON built from err_msg.
            if (MutualAidSignIn(out joCal) != 0)
            {
                GlobalVariables.writeLog(joCal.ToString());
                outParam = JsonHelper.getIrisExceptionJson(-1, "签到异常", (string)joCal["err_msg"]).ToString();
                return -1;
            }

            GlobalVariables.writeLog(joCal.ToString());

            try
            {
                //获取第三方输出参数
                WelriRenCom obj = new WelriRenCom();
                // The component input is always built for "1101", while Call below uses the funNO
                // passed in.
                JObject joInput = GlobalVariables.setWelriRenParam("1101");
                string sOutput = string.Empty;
                obj.Init();
                obj.Call(funNO, joInput.ToString(), out sOutput);
                JObject joSYParamOutput = JObject.Parse(sOutput);
                int code = int.Parse(joSYParamOutput["code"].ToString());
                string message = joSYParamOutput["message"].ToString();
                // As in readCard, a component failure returns positive 1 with the reply wrapped
                // under -100.
                if (code != 1)
                {
                    outParam = JsonHelper.getIrisReturnJson(-100, "调用银海控件失败！", joSYParamOutput).ToString();
                    return 1;
                }
                JObject joYXDatainfo = JObject.FromObject(joSYParamOutput["data"]);
                // Only the insured area code and, below, the card token are stored globally here.
                // The other card fields go straight into the request without touching the globals
                // readCard fills.
                GlobalVariables.mutualAidPatientAreaCode = joYXDatainfo["insuplc_admdvs"].ToString();

                //标准化输入参数
                dynamic joOut = new JObject();
                dynamic joPsnInfo = new JObject();
                joPsnInfo.mdtrt_cert_type = joYXDatainfo["mdtrt_cert_type"].ToString();
                joPsnInfo.mdtrt_cert_no = joYXDatainfo["mdtrt_cert_no"].ToString();
                joPsnInfo.card_sn = joYXDatainfo["card_sn"].ToString();
                joPsnInfo.begntime = "";
                joPsnInfo.psn_cert_type = joYXDatainfo["psn_cert_type"].ToString();
                joPsnInfo.certno = joYXDatainfo["certno"].ToString();//比对信息使用个人身份证号码，非医保平台发卡身份证号码
                joPsnInfo.psn_name = joYXDatainfo["psn_name"].ToString();
                GlobalVariables.card_token = joYXDatainfo["card_token"].ToString();
                dynamic joExpContent = new JObject();
                joExpContent.card_token = joYXDatainfo["card_token"].ToString();
                joPsnInfo.Add("expContent", JObject.FromObject(joExpContent));
                joOut.Add("data", JObject.FromObject(joPsnInfo));

                InvokeHelper insuFace = new InvokeHelper();
                // The person query goes to the mutual-aid center instead of the regular one, with
                // the same request shape as readCard.
                JObject joOutput = insuFace.InvokeCenterServiceOfMutualAid("1101", joOut.ToString());
                if (joOutput["infcode"].ToString() != "0")//不为0即为调用非正常状态
                {
                    outParam = "调用1101失败！ ";
                    return -1;
                }

                string output = joOutput["output"].ToString();
                JObject joCommOutput = JObject.Parse(output);

                #region 增加患者信息选择加载页面
                //调用医保接口进行人员信息数据交换
                JArray joParamsArr = new JArray();
                JObject joParams = new JObject();
                joParams.Add("hospitalDr", GlobalVariables.hospitalDr);
                // The mutual-aid interface ID is used, so the code conversion maps against the
                // mutual-aid insurance settings.
                joParams.Add("interfaceDr", GlobalVariables.mutualAidInterfaceDr); //共济医保的医保对应接口ID
                joParams.Add("output", joCommOutput);
                joParamsArr.Add(joParams);

                JObject joRecipe = new JObject();
                joRecipe.Add("code", "09010054");
                joRecipe.Add("params", joParamsArr);
                InvokeHelper invokeForm = new InvokeHelper();
                JObject ret = invokeForm.invokeInsuService(joRecipe.ToString(), "患者信息编码转换"); 

                //展示选择结果页面
                Forms.PatientInsuInfo infoSelect = new Forms.PatientInsuInfo(ret);
                if (infoSelect.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    //个人信息
                    joOutput.Property("output").AddBeforeSelf(new JProperty("selectedInsuInfo", infoSelect.joSelectedInsuInfo));
                    // Each insert lands immediately before "output", so the final order is
                    // selectedInsuInfo, comInfo, output. comInfo is the raw card data from the
                    // component.
                    joOutput.Property("output").AddBeforeSelf(new JProperty("comInfo", joYXDatainfo));
                    infoSelect.Dispose();
                }
                else
                {
                    infoSelect.Dispose();
                    outParam = JsonHelper.getIrisExceptionJson(-1, "读卡", "收款员取消读卡").ToString();
                    return -1;
                }
                #endregion
                // The mutual-aid center response is returned with both inserted nodes.
                outParam = joOutput.ToString();
                GlobalVariables.writeLog("MutualAidReadCard", inputParam, outParam);

                return 0;
            }
            catch (Exception ex)
            {
                // Exceptions inside the try return plain text with -1. Exceptions during sign-in
                // are handled by MutualAidSignIn itself.
                outParam = "异常：" + ex.Message;
                return -1;
            }
        }
    }
}
