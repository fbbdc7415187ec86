/*
 * Uploads or cancels fee details with a medical insurance center for one call, with the branch
 * chosen by the request's businessType. It first runs Init and checks its result, then reads
 * session, params and insuAdmObj from the request and stores the patient area code in a static.
 * Each branch pairs center calls (invoker.InvokeCenterService with codes 2205, 2302 or 2301) with
 * local insurance-service calls that delete, insert or update detail records, and Z3 also pulls
 * fees from the HIS service. The reply is a string built mostly by JsonHelper, and the finally
 * block logs the input with that reply on every exit, including exceptions.
 */
using System;
using Newtonsoft.Json.Linq;
using MedicalInsurance.Common;
using System.Windows.Forms;
using MedicalInsurance.Helper;

namespace SolbeRix
{
    public partial class InsuBusiness : IInsuBusiness
    {
        /// <summary>
        /// Takes the whole request as JSON text and returns the reply as text; an unknown
        /// businessType gives a plain message rather than JSON.
        /// </summary>
        public string FeeUpload(string InParam)
        {


            // Each exit sets this before returning, so the finally block logs the value the caller
            // actually receives.
            string InsuResult = string.Empty;
            try
            {
                // Init's output must parse as JSON and pass parseBusinessJson; a nonzero result
                // returns a -100 exception JSON before any request field is read.
                JObject insuAdmObj = JObject.Parse(Init(InParam));
                if (JsonHelper.parseBusinessJson(insuAdmObj, out errorMessage) != 0)
                {
                    InsuResult = JsonHelper.getIrisExceptionJson(-100, "Business.Download", "初始化失败：" + errorMessage).ToString();
                    return InsuResult;
                }

                JObject inParamObject = JObject.Parse(InParam);
                // session is only used later by Z3, which copies it into the HIS request.
                JArray session = JArray.FromObject(inParamObject["session"]);
                JArray paramList = (JArray)inParamObject["params"];
                // insuAdmObj arrives as a JSON string inside the request, so it is parsed a second
                // time; its insuplc_admdvs is written to a static and outlives this call.
                JObject paraObj = JObject.Parse(JsonHelper.getJsonValue(inParamObject, "insuAdmObj"));

                GlobalVariables.patientAreaCode = JsonHelper.getJsonValue(paraObj, "insuplc_admdvs");

                string businessType = inParamObject["businessType"].ToString();
                // Only the first element of params is read; an empty or missing params array
                // throws and the catch block turns that into a -100 reply.
                JObject para = JObject.FromObject(paramList[0]);
                JObject interfaceinfo = (JObject)inParamObject["interfaceinfo"];

                // These locals are declared once because all switch sections share one scope, and
                // several cases reuse the same names.
                string admId, mdtrt_id, psn_no;
                // Declared dynamic so fields can be set with property syntax on a JObject;
                // Newtonsoft turns each assignment into a JSON property.
                dynamic inputInfo;
                JObject input, returnInfo, otherInfo;
                JArray dataList;
                switch (businessType)
                {
                    // M3 only reads admID, which throws if it is missing, and sets no result, so
                    // it returns an empty string.
                    case "M3":
                        admId = para["admID"].ToString();
                        break;
                    // M3C cancels through center code 2205 and, only if the center accepts,
                    // deletes the local outpatient details with service code 09010048.
                    case "M3C":
                        admId = JsonHelper.getJsonValue(para, "admID");
                        mdtrt_id = JsonHelper.getJsonValue(para, "mdtrt_id");
                        psn_no = JsonHelper.getJsonValue(para, "psn_no");

                        inputInfo = new JObject();
                        inputInfo.chrg_bchno = "0000";
                        inputInfo.mdtrt_id = mdtrt_id;
                        inputInfo.psn_no = psn_no;
                        inputInfo.expContent = "";

                        input = new JObject();
                        input.Add("data", inputInfo);

                        returnInfo = invoker.InvokeCenterService("2205", input.ToString());

                        // An infcode of "0" is the success test used for every center reply in
                        // this method.
                        if (returnInfo["infcode"].ToString() == "0")
                        {
                            // Success is recorded before the local delete; if that delete then
                            // fails, its error replaces this result, so the caller sees a failure
                            // even though the center cancel went through.
                            InsuResult = JsonHelper.getIrisReturnJson(0, "", returnInfo).ToString();

                            inputInfo = new JObject();
                            inputInfo.code = "09010048";
                            inputInfo.HospitalDr = GlobalVariables.hospitalDr;
                            inputInfo.admID = admId;
                            inputInfo.mdtrt_id = JsonHelper.getJsonValue(para, "mdtrt_id");
                            inputInfo.updateUserID = GlobalVariables.operatorNO;

                            otherInfo = invoker.invokeInsuService(inputInfo.ToString(), "删除门诊明细");
                            if (JsonHelper.parseBusinessJson(otherInfo, out errorMessage) != 0)
                            {
                                // int.Parse throws if errorCode is missing or not numeric, and the
                                // catch block then reports that instead.
                                errorCode = int.Parse(JsonHelper.getJsonValue(otherInfo, "errorCode"));
                                InsuResult = JsonHelper.getIrisReturnJson(errorCode, errorMessage, otherInfo).ToString();
                                return InsuResult;
                            }

                        }
                        else
                        {
                            // On a center failure the local records stay untouched, and the
                            // err_msg is both returned with -100 and shown in a blocking dialog.
                            InsuResult = JsonHelper.getIrisReturnJson(-100, returnInfo["err_msg"].ToString(), returnInfo).ToString();
                            MessageBox.Show("取消失败：  " + returnInfo["err_msg"].ToString());
                        }
                        break;
                    // Z3 clears earlier uploads through 2302, deletes the local 2301 records, gets
                    // fees from HIS, maps them through the insurance catalog with 09010045, and
                    // then uploads them in batches through 2301.
                    case "Z3":
                        admId = JsonHelper.getJsonValue(para, "admID");
                        psn_no = JsonHelper.getJsonValue(para, "psn_no");

                        inputInfo = new JObject();
                        inputInfo.feedetl_sn = "0000";
                        inputInfo.mdtrt_id = JsonHelper.getJsonValue(para, "mdtrt_id");
                        inputInfo.psn_no = psn_no;
                        inputInfo.expContent = "";

                        dataList = new JArray();
                        dataList.Add(inputInfo);

                        input = new JObject();
                        input.Add("data", dataList);

                        returnInfo = invoker.InvokeCenterService("2302", input.ToString());

                        inputInfo = new JObject();
                        inputInfo.code = "09010048";
                        inputInfo.HospitalDr = GlobalVariables.hospitalDr;
                        inputInfo.admID = admId;
                        inputInfo.mdtrt_id = JsonHelper.getJsonValue(para, "mdtrt_id");
                        inputInfo.updateUserID = GlobalVariables.operatorNO;

                        JObject deleteResult = invoker.invokeInsuService(inputInfo.ToString(), "删除2301明细");

                        dynamic hisParam = new JObject();
                        JArray hisParamList = new JArray();
                        JObject hisParamItem = new JObject();

                        // The HIS fee query 05110003 is sent with the caller's session and a
                        // single params item holding admID, billID and an empty recordID.
                        hisParam.code = "05110003";
                        hisParam.session = session;
                        hisParamItem.Add("admID", admId);
                        hisParamItem.Add("billID", JsonHelper.getJsonValue(para, "billID"));
                        hisParamItem.Add("recordID", "");
                        hisParamList.Add(hisParamItem);
                        hisParam.Add("params", JArray.FromObject(hisParamList));

                        JObject hisFeeInfo = invoker.invokeHISService(hisParam.ToString(), "05110003");
                        if (JsonHelper.parseBusinessJson(hisFeeInfo, out errorMessage) != 0)
                        {
                            errorCode = int.Parse(JsonHelper.getJsonValue(hisFeeInfo, "errorCode"));
                            InsuResult = JsonHelper.getIrisReturnJson(errorCode, errorMessage, hisFeeInfo).ToString();
                            return InsuResult;
                        }

                        // The HIS result array is passed unchanged as the params of the catalog
                        // lookup below.
                        dataList = JArray.FromObject(hisFeeInfo["result"]);

                        dynamic feeParam = new JObject();
                        feeParam.mdtrt_id = JsonHelper.getJsonValue(para, "mdtrt_id");
                        feeParam.med_type = 21;
                        feeParam.psn_no = psn_no;
                        feeParam.HospitalDr = GlobalVariables.hospitalDr;
                        feeParam.InterfaceDr = GlobalVariables.interfaceDr;
                        feeParam.code = "09010045";
                        feeParam.Add("params", JArray.FromObject(dataList));

                        JObject feeInfo = invoker.invokeInsuService(feeParam.ToString(), "获取费用（含医保目录）");
                        if (JsonHelper.parseBusinessJson(feeInfo, out errorMessage) != 0)
                        {
                            errorCode = int.Parse(JsonHelper.getJsonValue(feeInfo, "errorCode"));
                            InsuResult = JsonHelper.getIrisExceptionJson(-1, "费用上传", errorMessage).ToString();
                            return InsuResult;
                        }

                        // The catalog lookup's data array holds the detail rows to upload, in the
                        // order they are sent.
                        JArray feeDetails = JArray.FromObject(feeInfo["data"]);
                        int batchSize = 50;
                        JArray batch = new JArray();
                        bool batchRejected = false;
                        // If feeDetails is empty the loop never runs, and Z3 returns an empty
                        // string.
                        for (int i = 0; i < feeDetails.Count; i++)
                        {
                            batch.Add(feeDetails[i]);
                            // A batch is sent when it reaches 50 items or at the last item; for
                            // 120 details it is sent at i = 49, 99 and 119, so the sizes are 50,
                            // 50 and 20.
                            if ((i + 1) % batchSize == 0 || i + 1 == feeDetails.Count)
                            {
                                JObject uploadInput = new JObject();
                                uploadInput.Add("feedetail", batch);
                                // The center expects the rows under the key "feedetail".
                                returnInfo = invoker.InvokeCenterService("2301", uploadInput.ToString());
                                if (returnInfo["infcode"].ToString() == "0")
                                {
                                    // The first accepted batch sets success only while no batch
                                    // has been rejected, so an earlier rejection stays the final
                                    // result.
                                    if (!batchRejected) InsuResult = JsonHelper.getIrisReturnJson(0, "", returnInfo).ToString();

                                    inputInfo = new JObject();
                                    inputInfo.code = "09010046";
                                    inputInfo.HospitalDr = GlobalVariables.hospitalDr;
                                    inputInfo.admID = admId;
                                    inputInfo.mdtrt_id = JsonHelper.getJsonValue(para, "mdtrt_id");
                                    inputInfo.updateUserID = GlobalVariables.operatorNO;
                                    // The same batch that the center accepted is inserted locally
                                    // with code 09010046, keyed by admID and mdtrt_id.
                                    inputInfo.Add("params", batch);

                                    JObject insertResult = invoker.invokeInsuService(inputInfo.ToString(), "插入2301明细");
                                    if (JsonHelper.parseBusinessJson(insertResult, out errorMessage) != 0)
                                    {
                                        errorCode = int.Parse(JsonHelper.getJsonValue(insertResult, "errorCode"));
                                        InsuResult = JsonHelper.getIrisExceptionJson(-1, "费用上传", errorMessage).ToString();
                                        return InsuResult;
                                    }

                                    inputInfo = new JObject();
                                    inputInfo.code = "09010047";
                                    // The center's output.result is written back with code
                                    // 09010047; if it is missing or is not a JSON array,
                                    // JArray.Parse throws and the catch block ends the whole
                                    // upload.
                                    JArray uploadResult = JArray.Parse(JsonHelper.getJsonValue(returnInfo, "output.result"));
                                    inputInfo.Add("params", uploadResult);
                                    inputInfo.HospitalDr = GlobalVariables.hospitalDr;
                                    inputInfo.admID = admId;
                                    inputInfo.mdtrt_id = JsonHelper.getJsonValue(para, "mdtrt_id");
                                    inputInfo.updateUserID = GlobalVariables.operatorNO;

                                    // A failure in either local call returns at once, so later
                                    // batches are never sent and earlier batches stay uploaded.
                                    JObject updateResult = invoker.invokeInsuService(inputInfo.ToString(), "更新2301明细");
                                    if (JsonHelper.parseBusinessJson(updateResult, out errorMessage) != 0)
                                    {
                                        errorCode = int.Parse(JsonHelper.getJsonValue(updateResult, "errorCode"));
                                        InsuResult = JsonHelper.getIrisExceptionJson(-1, "费用上传回写", errorMessage).ToString();
                                        return InsuResult;
                                    }
                                }
                                else
                                {
                                    // A rejected batch does not stop the loop. Its error stays in
                                    // InsuResult; a later accepted batch does not overwrite it.
                                    batchRejected = true;
                                    InsuResult = JsonHelper.getIrisReturnJson(-100, returnInfo["err_msg"].ToString(), returnInfo).ToString();
                                    MessageBox.Show("上传失败：  " + returnInfo["err_msg"].ToString());
                                }
                                // A fresh array is started after each send; reusing the old one
                                // would send earlier items again in the next batch.
                                batch = new JArray();
                            }
                        }
                        break;
                    // Z3C cancels the uploaded details through 2302 and, only if the center
                    // accepts, deletes the local 2301 records with 09010048.
                    case "Z3C":
                        admId = JsonHelper.getJsonValue(para, "admID");
                        mdtrt_id = JsonHelper.getJsonValue(para, "mdtrt_id");
                        psn_no = JsonHelper.getJsonValue(para, "psn_no");

                        inputInfo = new JObject();
                        inputInfo.feedetl_sn = "0000";
                        inputInfo.mdtrt_id = mdtrt_id;
                        inputInfo.psn_no = psn_no;
                        inputInfo.expContent = "";

                        dataList = new JArray();
                        dataList.Add(inputInfo);

                        input = new JObject();
                        input.Add("data", dataList);

                        returnInfo = invoker.InvokeCenterService("2302", input.ToString());

                        if (returnInfo["infcode"].ToString() == "0")
                        {
                            // As in M3C, success is set first and is replaced if the local delete
                            // then fails.
                            InsuResult = JsonHelper.getIrisReturnJson(0, "", returnInfo).ToString();

                            inputInfo = new JObject();
                            inputInfo.code = "09010048";
                            inputInfo.HospitalDr = GlobalVariables.hospitalDr;
                            inputInfo.admID = admId;
                            inputInfo.mdtrt_id = JsonHelper.getJsonValue(para, "mdtrt_id");
                            inputInfo.updateUserID = GlobalVariables.operatorNO;

                            otherInfo = invoker.invokeInsuService(inputInfo.ToString(), "删除2301明细");
                            if (JsonHelper.parseBusinessJson(otherInfo, out errorMessage) != 0)
                            {
                                errorCode = int.Parse(JsonHelper.getJsonValue(otherInfo, "errorCode"));
                                InsuResult = JsonHelper.getIrisReturnJson(errorCode, errorMessage, otherInfo).ToString();
                                return InsuResult;
                            }
                        }
                        else
                        {
                            // The error is shown in a dialog as well as returned, so this call
                            // waits until the operator closes it.
                            InsuResult = JsonHelper.getIrisReturnJson(-100, returnInfo["err_msg"].ToString(), returnInfo).ToString();
                            MessageBox.Show("取消失败：  " + returnInfo["err_msg"].ToString());
                        }

                        break;
                    default:
                        // This reply is plain text rather than JSON, so a caller that parses the
                        // reply as JSON will fail on it.
                        InsuResult = "传入的业务编码不对！";
                        break;
                }
                return InsuResult;
            }
            catch (Exception Ex)
            {
                // Any exception, such as a missing field, a bad int.Parse or a JSON parse error,
                // becomes a -100 exception JSON that carries only the exception message.
                JObject result = JsonHelper.getIrisExceptionJson(-100, "FeeUpload", Ex.Message);
                InsuResult = result.ToString();
                return InsuResult;
            }
            finally
            {


                // The log runs after the reply is fixed on every path, early returns and the catch
                // block included.
                GlobalVariables.writeLog("FeeUpload", InParam, InsuResult);
            }
        }
    }
}
