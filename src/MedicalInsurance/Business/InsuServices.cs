/*
 * Builds request JSON for the medical insurance back-end service, sends it through InvokeHelper
 * and hands the JObject reply back to the caller. Each method fills its parameters from its own
 * arguments and from static GlobalVariables values such as hospitalDr, interfaceDr, operatorNO and
 * msgid, so those values must be set before these methods run. Most methods wrap their parameters
 * with JsonHelper.getIrisServiceInparamBaseJson and a transaction code. The paged directory,
 * dictionary and settlement queries instead build the code and params structure by hand. Methods
 * with a try/catch turn exceptions into error JObjects from getIrisExceptionJson; the others let
 * exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MedicalInsurance.Common;
using MedicalInsurance.Helper;
using MedicalInsurance.Business;

namespace MedicalInsurance.Business
{
    /// <summary>
    /// Has no fields, so instances can be created freely; the only state shared between calls is
    /// what GlobalVariables holds.
    /// </summary>
    class InsuServices
    {
        /// <summary>
        /// 查询目录版本号
        /// </summary>
        /// <param name="directoryType">目录类型</param>
        public JObject getDirectoryMaxVersionNO(int directoryType)
        {
            try
            {
                dynamic joParams = new JObject();
                joParams.HospitalDr = GlobalVariables.hospitalDr;
                joParams.InterfaceDr = GlobalVariables.interfaceDr;
                // The service expects the type one higher than the caller's value, so
                // directoryType 0 is sent as HisType 1; getDirectoryByPagination sends its type
                // without this offset.
                joParams.HisType = directoryType + 1;
                JObject joInvokBaseJson = JsonHelper.getIrisServiceInparamBaseJson("09010037", joParams);
                InvokeHelper invokeHelper = new InvokeHelper();
                // Any failure while building or sending the request lands in the catch below,
                // which returns an error object with code -1 instead of throwing.
                JObject getDirectoryRes = invokeHelper.invokeInsuService(joInvokBaseJson.ToString(), "获取当前目录最大版本号");
                return getDirectoryRes;
            }
            catch (Exception ex)
            {
                return JsonHelper.getIrisExceptionJson(-1, "获取版本号异常：", ex.Message);
            }
        }

        /// <summary>
        /// 通过分页的方式查询医保目录
        /// </summary>
        /// <param name="currentPage">当前页</param>
        /// <param name="pageSize">每页显示的记录数</param>
        /// <param name="serviceCode">交易编码</param>
        public JObject getDirectoryByPagination(Int32 currentPage, Int32 pageSize, string serviceCode, Int32 directoryType, string directoryCode, string directoryName, Int32 directoryDr)
        {
            try
            {
                InvokeHelper invokeHelper = new InvokeHelper();
                dynamic joData = new JObject();
                joData.code = serviceCode;
                dynamic joParams = new JObject();
                JArray jarrParams = new JArray();
                joParams.HospitalDr = GlobalVariables.hospitalDr;
                // The interface id comes from the directoryDr argument rather than
                // GlobalVariables.interfaceDr, so the caller chooses which interface's directory
                // is paged.
                joParams.InterfaceDr = directoryDr;
                joParams.Code = directoryCode;
                joParams.Name = directoryName;
                jarrParams.Add(joParams);

                // The request is assembled by hand as code plus a one-element params array and a
                // one-element pagination array, not through getIrisServiceInparamBaseJson.
                joData.Add("params", JArray.FromObject(jarrParams));
                JArray jarrPagination = new JArray();
                // A fresh JObject is assigned rather than reusing the first one, so the filter
                // object already placed in params is left unchanged by the paging fields below.
                joParams = new JObject();
                joParams.pageSize = pageSize;
                joParams.currentPage = currentPage;
                // Sort column and order are always sent empty, so any ordering is left to the
                // service.
                joParams.sortColumn = "";
                joParams.sortOrder = "";
                // The type goes into the pagination object, not into params, and keeps the
                // caller's value as given.
                joParams.hisType = directoryType;
                jarrPagination.Add(joParams);
                joData.Add("pagination", JArray.FromObject(jarrPagination));

                JObject joDirectoryRes = invokeHelper.invokeInsuService(joData.ToString(), "通过分页的方式查询医保目录");
                return joDirectoryRes;
            }
            catch (Exception ex)
            {
                return JsonHelper.getIrisExceptionJson(-1, "通过分页的方式查询医保目录异常", ex.Message);
            }
        }

        /// <summary>
        /// 获取所有接口信息
        /// </summary>
        public JObject getInterface()
        {
            dynamic joParams = new JObject();
            joParams.HospitalDr = GlobalVariables.hospitalDr;
            // An empty InterfaceID together with the global hospital id asks for every interface;
            // this method has no try/catch, so exceptions reach the caller.
            joParams.InterfaceID = "";
            JObject joInvokBaseJson = JsonHelper.getIrisServiceInparamBaseJson("09010003", joParams);
            InvokeHelper invokeHelper = new InvokeHelper();
            JObject joInterfaceRes = invokeHelper.invokeInsuService(joInvokBaseJson.ToString(), "获取接口信息");
            return joInterfaceRes;
        }
     

        /// <summary>
        /// 获取指定接口信息
        /// </summary>
        public JObject getspecifiedInterface(Int32 HospDr, Int32 InterfaceDr)
        {
            JObject joReturn = new JObject();
            dynamic joParams = new JObject();
            JObject joInterface = new JObject();
            string resultDescription = "";
            try
            {
                InvokeHelper invokeHelper = new InvokeHelper();
                joParams.HospitalDr = HospDr;
                joParams.InterfaceDr = InterfaceDr;
                // Uses the same transaction code as getInterface, but narrowed by the hospital and
                // interface ids passed in rather than the global ones.
                JObject joInvokBaseJson = JsonHelper.getIrisServiceInparamBaseJson("09010003", joParams);
                joInterface = invokeHelper.invokeInsuService(joInvokBaseJson.ToString(), "获取指定接口信息");

                // A non-zero result from parseBusinessJson means the service reported an error,
                // and that reply is passed back untouched.
                if (JsonHelper.parseBusinessJson(joInterface, out resultDescription) != 0)
                {
                    return joInterface;
                }

                // Only the first record of result.data is used; an empty data array makes the
                // indexer throw, which the catch turns into a -100 error object.
                JArray jaRes = JArray.FromObject(joInterface["result"]["data"]);
                JToken dataRecord = jaRes[0];
                if (dataRecord == null)
                {
                    joReturn = JsonHelper.getIrisExceptionJson(-100, "获取接口信息失败！", "返回值为空");
                }
                // A string record is treated as a message rather than data and is reported as a
                // -100 error carrying that text.
                if (dataRecord.Type == JTokenType.String)
                {
                    joReturn = JsonHelper.getIrisExceptionJson(-100, "获取接口信息失败！返回值为字符串", dataRecord.ToString());
                }
                else
                {
                    // A successful reply is reshaped to errorCode 0, an empty errorMessage and the
                    // single record as result, so callers can read result fields directly instead
                    // of indexing data.
                    JObject joInfo = JObject.FromObject(dataRecord);
                    joReturn.Add("errorCode", 0);
                    joReturn.Add("errorMessage", "");
                    joReturn.Add("result", joInfo);
                }

                return joReturn;
            }
            catch (Exception ex)
            {
                joReturn = JsonHelper.getIrisExceptionJson(-100, "获取接口信息异常！", ex.Message);
                // The error object is also written to the log before it is returned.
                GlobalVariables.writeLog(joReturn.ToString());
                return joReturn;
            }
        }

        /// <summary>
        /// 查询字典信息
        /// </summary>
        /// <param name="interfaceDr">接口ID</param>
        /// <param name="dicType">字典类型</param>
        public JObject getSpecDictionary(string interfaceDr, string dicType)
        {
            int interfaceId;
            // If interfaceDr is not a valid integer, TryParse leaves interfaceId at 0 and the
            // query filters on Interface_Dr = 0, which is not an error.
            int.TryParse(interfaceDr, out interfaceId);
            // The first SELECT produces one row of empty strings placed ahead of the real entries,
            // so the result always starts with a blank choice, even when no dictionary rows match.
            string sqlStr = "select '' Code" +
                            ",'' Name" +
                            ",'' PinyinSearchCode union all";
            sqlStr += " SELECT Code" +
                                ",Name" +
                                ",PinyinSearchCode" +
                            " FROM MedInsu_Tables.Dictionary" +
                            " WHERE Hosp_Dr= " + GlobalVariables.hospitalDr + " " +
                                         " AND Interface_Dr = " + interfaceId +
                                         " AND Type = '" + (dicType ?? "").Replace("'", "''") + "'";

            JObject joSql = new JObject();
            joSql.Add("sqlStr", sqlStr);
            JArray jarrParams = new JArray();
            jarrParams.Add(joSql);
            JObject joData = new JObject();
            joData.Add("params", jarrParams);
            // The SQL text is sent as the sqlStr parameter of transaction 09010063 and is run by
            // the service, not locally.
            joData.Add("code", "09010063");

            InvokeHelper invokeHelper = new InvokeHelper();
            JObject joRtn = invokeHelper.invokeInsuService(joData.ToString(), "查询指定字典信息");
            return joRtn;
        }

        /// <summary>
        /// 保存登记信息
        /// </summary>
        /// <param name="joRegisterInfo">登记信息参数</param>
        public JObject saveRegisterInfo(JObject joRegisterInfo,JObject joHisAdmInfo)
        {
            JObject joParams = new JObject();
            joParams.Add("HospitalDr", GlobalVariables.hospitalDr);
            joParams.Add("InterfaceDr", GlobalVariables.interfaceDr);
            // Admission id, patient name, registration id, state, valid flag, type, user id and
            // msgid come from the HIS admission object; the clinical and certificate fields below
            // come from the registration object.
            joParams.Add("AdmID", JsonHelper.getJsonValue(joHisAdmInfo, "admdr"));
            joParams.Add("PatientName", JsonHelper.getJsonValue(joHisAdmInfo, "patname"));
            joParams.Add("PersonalNO", JsonHelper.getJsonValue(joRegisterInfo, "psn_no"));
            joParams.Add("InsuRegID", JsonHelper.getJsonValue(joHisAdmInfo, "insu_reg_id"));
            joParams.Add("RegDate", JsonHelper.getJsonValue(joRegisterInfo, "begntime"));
            joParams.Add("InsuType", JsonHelper.getJsonValue(joRegisterInfo, "insutype"));
            joParams.Add("CertificateType", JsonHelper.getJsonValue(joRegisterInfo, "mdtrt_cert_type"));
            joParams.Add("CertificateNO", JsonHelper.getJsonValue(joRegisterInfo, "mdtrt_cert_no"));
            joParams.Add("MedicalType", JsonHelper.getJsonValue(joRegisterInfo, "med_type"));
            joParams.Add("AttendDoctorNO", JsonHelper.getJsonValue(joRegisterInfo, "atddr_no"));
            joParams.Add("ChiefPhyDocName", JsonHelper.getJsonValue(joRegisterInfo, "chfpdr_name"));
            joParams.Add("AdmitDiagDesc", JsonHelper.getJsonValue(joRegisterInfo, "adm_diag_dscr"));
            joParams.Add("AdmitDepartmentCode", JsonHelper.getJsonValue(joRegisterInfo, "adm_dept_codg"));
            joParams.Add("AdmitDepartmentName", JsonHelper.getJsonValue(joRegisterInfo, "adm_dept_name"));
            joParams.Add("AdmBed", JsonHelper.getJsonValue(joRegisterInfo, "adm_bed"));
            joParams.Add("MainDiagCode", JsonHelper.getJsonValue(joRegisterInfo, "dscg_maindiag_code"));
            joParams.Add("MainDiagName", JsonHelper.getJsonValue(joRegisterInfo, "dscg_maindiag_name"));
            joParams.Add("MainConditionDdesc", JsonHelper.getJsonValue(joRegisterInfo, "main_cond_dscr"));
            joParams.Add("DiseasecCode", JsonHelper.getJsonValue(joRegisterInfo, "dise_codg"));
            joParams.Add("DiseasecName", JsonHelper.getJsonValue(joRegisterInfo, "dise_name"));
            joParams.Add("OperationCode", JsonHelper.getJsonValue(joRegisterInfo, "oprn_oprt_code"));
            joParams.Add("OperationName", JsonHelper.getJsonValue(joRegisterInfo, "oprn_oprt_name"));
            joParams.Add("DiseasecTypeCode", JsonHelper.getJsonValue(joRegisterInfo, "dise_type_code"));
            // Both area codes come from GlobalVariables rather than either argument, so they must
            // already be set for the current patient and hospital.
            joParams.Add("InsuranceAreaCode", GlobalVariables.patientAreaCode);
            joParams.Add("TreatmentAreaCode", GlobalVariables.hospitalAreaCode);
            joParams.Add("RegState", JsonHelper.getJsonValue(joHisAdmInfo, "regstate"));
            joParams.Add("ValidFlag", JsonHelper.getJsonValue(joHisAdmInfo, "validflag"));
            joParams.Add("Type", JsonHelper.getJsonValue(joHisAdmInfo, "type"));
            joParams.Add("updateUserID", JsonHelper.getJsonValue(joHisAdmInfo, "updateUserID"));
            joParams.Add("msgid", JsonHelper.getJsonValue(joHisAdmInfo, "msgid"));
            joParams.Add("OccurTime", JsonHelper.getJsonValue(joRegisterInfo, "OccurTime"));
            InvokeHelper invokeHelper = new InvokeHelper();
            // Registration records are added through transaction 09010044, the same code that
            // cancleRegisterInfo uses.
            string invokeCode = "09010044";
            string invokeDescription = "新增登记信息";
            string invokeParams = JsonHelper.getIrisServiceInparamBaseJson(invokeCode, joParams).ToString();
            return invokeHelper.invokeInsuService(invokeParams, invokeDescription);
        }

        /// <summary>
        /// 取消登记信息
        /// </summary>
        /// <param name="joRegisterInfo">登记信息参数</param>
        public JObject cancleRegisterInfo(JObject joRegisterInfo)
        {
            JObject joParams = new JObject();
            joParams.Add("HospitalDr", GlobalVariables.hospitalDr);
            joParams.Add("InterfaceDr", GlobalVariables.interfaceDr);
            joParams.Add("AdmID", JsonHelper.getJsonValue(joRegisterInfo, "admID"));
            joParams.Add("PersonalNO", JsonHelper.getJsonValue(joRegisterInfo, "PersonalNO"));
            joParams.Add("InsuRegID", JsonHelper.getJsonValue(joRegisterInfo, "InsuRegID"));
            joParams.Add("CancleRegDate", JsonHelper.getJsonValue(joRegisterInfo, "CancleRegDate"));
            joParams.Add("Type", JsonHelper.getJsonValue(joRegisterInfo, "Type"));
            // Sending ValidFlag -1 through the same 09010044 transaction used for saving is what
            // marks the registration as cancelled.
            joParams.Add("ValidFlag", -1);
            // The user id comes from the global operator number, not from the argument, unlike
            // saveRegisterInfo.
            joParams.Add("updateUserID", GlobalVariables.operatorNO);
            InvokeHelper invokeHelper = new InvokeHelper();
            string invokeCode = "09010044";
            string invokeDescription = "取消登记信息";
            string invokeParams = JsonHelper.getIrisServiceInparamBaseJson(invokeCode, joParams).ToString();
            return invokeHelper.invokeInsuService(invokeParams, invokeDescription);
        }

        /// <summary>
        /// 取消结算信息
        /// </summary>
        /// <param name="joRegisterInfo">结算信息参数</param>
        public JObject cancleSettlement(JObject joRegisterInfo)
        {
            JObject joParams = new JObject();
            joParams.Add("HospitalDr", GlobalVariables.hospitalDr);
            joParams.Add("InterfaceDr", GlobalVariables.interfaceDr);
            joParams.Add("admID", JsonHelper.getJsonValue(joRegisterInfo, "admID"));
            joParams.Add("mdtrt_id", JsonHelper.getJsonValue(joRegisterInfo, "mdtrt_id"));
            joParams.Add("setl_id", JsonHelper.getJsonValue(joRegisterInfo, "setl_id"));
            joParams.Add("newSetlId", JsonHelper.getJsonValue(joRegisterInfo, "newSetlId"));
            joParams.Add("updateUserID", GlobalVariables.operatorNO);
            // The message id is taken from GlobalVariables.msgid rather than from the argument, so
            // it must match the current transaction.
            joParams.Add("msgid", GlobalVariables.msgid);


            InvokeHelper invokeHelper = new InvokeHelper();
            string invokeCode = "09010052";
            string invokeDescription = "取消结算信息";
            string invokeParams = JsonHelper.getIrisServiceInparamBaseJson(invokeCode, joParams).ToString();
            return invokeHelper.invokeInsuService(invokeParams, invokeDescription);
        }

        /// <summary>
        /// 将登记信息返回给HIS
        /// </summary>
        /// <param name="joRegisterInfo">登记信息</param>
        /// <param name="jaSession"></param>
        public JObject sendRegisterInfoToHis(JObject joRegisterInfo, JArray jaSession)
        {
            InvokeHelper invokeHelper = new InvokeHelper();
            string invokeCode = "05110002";
            string invokeDescription = "将登记信息返回给HIS";
            // Uses the overload that also takes the session array, and passes the registration
            // object through as the parameters without reshaping it.
            string invokeParams = JsonHelper.getIrisServiceInparamBaseJson(invokeCode, joRegisterInfo, jaSession).ToString(); ;
            // Goes to the HIS service through invokeHISService rather than to the insurance
            // service like the other methods.
            return invokeHelper.invokeHISService(invokeParams, invokeDescription);
        }

        /// <summary>
        /// 查询结算信息
        /// </summary>
        /// <param name="sqlStr">查询语句</param>
        public JObject querySettlementInfo(string sqlStr)
        {
            // The caller supplies the full SQL text, which is forwarded unchanged as sqlStr under
            // transaction 09010059; no filtering or escaping is done here.
            JObject joSqlStr = new JObject();
            joSqlStr.Add("sqlStr", sqlStr);
            JArray jaRes = new JArray();
            jaRes.Add(joSqlStr);
            JObject joData = new JObject();
            joData.Add("params", jaRes);
            joData.Add("code", "09010059");

            InvokeHelper invokeHelper = new InvokeHelper();
            JObject joRes = invokeHelper.invokeInsuService(joData.ToString(), "查询结算信息");
            return joRes;
        }

    }
}
