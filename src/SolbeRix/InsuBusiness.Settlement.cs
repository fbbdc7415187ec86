/*
 * Carries one settlement request to the insurance centre and then to the platform, and returns a
 * JSON string on every path. Init prepares the request. The first params entry supplies the fields
 * sent through invoker.InvokeCenterService. The centre's reply is then recorded through
 * invoker.invokeInsuService or cancelled through iServices. Every parse step overwrites the shared
 * errorMessage field, and the GlobalVariables values it reads and writes flow into the saved
 * records.
 */
using System;
using Newtonsoft.Json.Linq;
using MedicalInsurance.Common;
using MedicalInsurance.Helper;

namespace SolbeRix
{
    public partial class InsuBusiness : IInsuBusiness
    {
        /// <summary>
        /// Dispatches on "businessType": M4 settles an outpatient visit through centre service
        /// 2207 and Z4 an inpatient visit through 2304, then saves the settlement (09010051) and
        /// its details (09010056) to the platform; M4C and Z4C cancel through 2208 and 2305, then
        /// cancel the platform's settlement (09010052). Whatever ends up in InsuResult is logged
        /// in the finally block.
        /// </summary>
        public string Settlement(string InParam)
        {
            string InsuResult = string.Empty;
            try
            {
                // Init's reply is read as a platform reply, and a non-zero parse result stops with
                // code -100 before anything is sent to the centre.
                JObject insuAdmObj = JObject.Parse(Init(InParam));
                if (JsonHelper.parseBusinessJson(insuAdmObj, out errorMessage) != 0)
                {
                    InsuResult = JsonHelper.getIrisExceptionJson(-100, "Business.Download", "初始化失败：" + errorMessage).ToString();
                    return InsuResult;
                }

                JObject inParamObject = JObject.Parse(InParam);
                JArray session = JArray.FromObject(inParamObject["session"]);
                JArray paramList = (JArray)inParamObject["params"];
                // insuAdmObj is read as text and parsed again. Its insuplc_admdvs becomes the
                // patient's area code in GlobalVariables, which is later written into the saved
                // settlement.
                JObject paraObj = JObject.Parse(JsonHelper.getJsonValue(inParamObject, "insuAdmObj"));
                GlobalVariables.patientAreaCode = JsonHelper.getJsonValue(paraObj, "insuplc_admdvs");

                string businessType = inParamObject["businessType"].ToString();
                // Only the first element of params is used. An empty array makes the indexer
                // throw, and the catch turns that into a -100 reply.
                JObject para = JObject.FromObject(paramList[0]);

                JObject data = new JObject();
                JObject input = new JObject();
                JObject returnInfo, saveResult;
                // data has no parent yet, so Json.NET adds this same instance, and the keys added
                // to data in each case still reach input, which is sent as {"data":{...}}.
                input.Add("data", data);
                switch (businessType)
                {
                    case "M4":
                    case "Z4":
                        // Each key is copied from para as it stands, so a key the caller left out
                        // is sent as null rather than omitted.
                        foreach (string key in new string[] { "psn_no", "mdtrt_cert_type", "mdtrt_cert_no", "med_type", "medfee_sumamt", "psn_setlway", "mdtrt_id", "chrg_bchno", "insutype", "acct_used_flag" })
                        {
                            data.Add(key, para[key]);
                        }
                        returnInfo = invoker.InvokeCenterService(businessType == "M4" ? "2207" : "2304", input.ToString());
                        if (JsonHelper.parseCenterReturnJson(returnInfo, out errorMessage) != 0)
                        {
                            // On a centre failure, the centre's own infcode is passed back with
                            // its whole reply. If infcode is absent or not numeric, this line
                            // throws and the catch reports -100 instead.
                            InsuResult = JsonHelper.getIrisReturnJson(int.Parse(returnInfo["infcode"].ToString()), errorMessage, returnInfo).ToString();
                            return InsuResult;
                        }

                        // Saved as the mutual-aid screen saves its settlement: the centre's
                        // output.result plus the local keys, then output.setldetail.
                        JObject settlementInfo = JObject.Parse(JsonHelper.getJsonValue(returnInfo, "output.result"));
                        // These keys are added to the centre's result object, so a key the centre
                        // already returned makes Add throw, and the request ends in the -100 catch
                        // after the centre has settled.
                        settlementInfo.Add("HospitalDr", GlobalVariables.hospitalDr);
                        settlementInfo.Add("admID", JsonHelper.getJsonValue(para, "admID"));
                        settlementInfo.Add("ValidFlag", 1);
                        settlementInfo.Add("BillType", 1);
                        settlementInfo.Add("updateUserID", GlobalVariables.operatorNO);
                        settlementInfo.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        settlementInfo.Add("billID", JsonHelper.getJsonValue(para, "billID"));
                        settlementInfo.Add("recordID", JsonHelper.getJsonValue(para, "recordID"));
                        settlementInfo.Add("msgid", GlobalVariables.msgid);
                        settlementInfo.Add("interfaceDr", GlobalVariables.interfaceDr);
                        settlementInfo.Add("admType", businessType == "M4" ? "1" : "2");
                        settlementInfo.Add("insuplc_admdvs", GlobalVariables.patientAreaCode);
                        // The details are sent only when the settlement save succeeds, and
                        // saveResult is then replaced by the detail call's reply. The single check
                        // below therefore tests whichever call ran last.
                        saveResult = invoker.invokeInsuService(JsonHelper.getIrisServiceInparamBaseJson("09010051", settlementInfo).ToString(), "插入结算信息");
                        if (JsonHelper.parseBusinessJson(saveResult, out errorMessage) == 0)
                        {
                            JObject detailInfo = new JObject();
                            detailInfo.Add("HospitalDr", GlobalVariables.hospitalDr);
                            detailInfo.Add("InterfaceDr", GlobalVariables.interfaceDr);
                            // MdtrtID comes from the reply and SettlementID from settlementInfo,
                            // which is that same output.result, so both name the settlement the
                            // centre just made.
                            detailInfo.Add("MdtrtID", JsonHelper.getJsonValue(returnInfo, "output.result.mdtrt_id"));
                            detailInfo.Add("SettlementID", JsonHelper.getJsonValue(settlementInfo, "setl_id"));
                            detailInfo.Add("AdmID", JsonHelper.getJsonValue(para, "admID"));
                            detailInfo.Add("updateUserID", GlobalVariables.operatorNO);
                            // If output.setldetail does not read as a JSON array, JArray.Parse
                            // throws, and this too ends in the -100 catch after the centre has
                            // settled.
                            detailInfo.Add("setldetail", JArray.Parse(JsonHelper.getJsonValue(returnInfo, "output.setldetail")));
                            saveResult = invoker.invokeInsuService(JsonHelper.getIrisServiceInparamBaseJson("09010056", detailInfo).ToString(), "插入结算明细信息");
                        }
                        // The centre has already settled at this point and is not reversed, so
                        // the message asks for an administrator.
                        if (JsonHelper.parseBusinessJson(saveResult, out errorMessage) != 0)
                        {
                            InsuResult = JsonHelper.getIrisExceptionJson(-1, "结算", "中心结算成功但医保平台保存失败，请联系管理员！" + errorMessage).ToString();
                            return InsuResult;
                        }
                        // On success the caller receives code 0 with the centre's full reply, not
                        // the records saved on the platform.
                        InsuResult = JsonHelper.getIrisReturnJson(0, "", returnInfo).ToString();
                        break;
                    case "M4C":
                    case "Z4C":
                        // Cancellation sends only these three keys, each copied as it stands from
                        // the first params entry.
                        foreach (string key in new string[] { "setl_id", "mdtrt_id", "psn_no" })
                        {
                            data.Add(key, para[key]);
                        }
                        returnInfo = invoker.InvokeCenterService(businessType == "M4C" ? "2208" : "2305", input.ToString());
                        if (JsonHelper.parseCenterReturnJson(returnInfo, out errorMessage) != 0)
                        {
                            InsuResult = JsonHelper.getIrisReturnJson(int.Parse(returnInfo["infcode"].ToString()), errorMessage, returnInfo).ToString();
                            return InsuResult;
                        }
                        // cancleSettlement takes admID, mdtrt_id and setl_id from the request and
                        // the centre's reversal settlement as newSetlId.
                        para["newSetlId"] = JsonHelper.getJsonValue(returnInfo, "output.result.setl_id");
                        // A non-zero parse of the platform's cancel reply is reported with code
                        // -1, even though the centre has already reversed the settlement.
                        saveResult = iServices.cancleSettlement(para);
                        if (JsonHelper.parseBusinessJson(saveResult, out errorMessage) != 0)
                        {
                            InsuResult = JsonHelper.getIrisExceptionJson(-1, "取消结算", "中心取消结算成功但医保平台取消失败，请联系管理员！" + errorMessage).ToString();
                            return InsuResult;
                        }
                        InsuResult = JsonHelper.getIrisReturnJson(0, "", returnInfo).ToString();
                        break;
                    default:
                        InsuResult = "传入的业务编码不对！";
                        break;
                }
                return InsuResult;
            }
            catch (Exception Ex)
            {
                // Any exception, including a malformed InParam, a missing businessType or a
                // missing key, becomes a -100 reply tagged Settlement.
                JObject result = JsonHelper.getIrisExceptionJson(-100, "Settlement", Ex.Message);
                InsuResult = result.ToString();
                return InsuResult;
            }
            finally
            {
                // finally runs after every return, including the early ones and the catch, so each
                // request is logged together with the InsuResult it produced.
                GlobalVariables.writeLog("Settlement", InParam, InsuResult);
            }
        }
    }
}
