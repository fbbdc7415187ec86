/*
 * Builds JSON requests for the IRIS insurance service and returns its replies as JObject. It can
 * read a directory's highest version number, fetch directory rows one page at a time, read the
 * current hospital's interface record, and save, cancel or forward a patient registration. Every
 * request takes hospital and interface identifiers from GlobalVariables, so those must be set
 * before any call. Most methods wrap their parameters with
 * JsonHelper.getIrisServiceInparamBaseJson under a fixed interface code and send the text through
 * a new InvokeHelper. The first three methods turn exceptions into an error JObject, while the
 * registration methods let them propagate.
 */
using System;
using MedicalInsurance.Common;
using Newtonsoft.Json.Linq;
using MedicalInsurance.Helper;

namespace MedicalInsurance.Business
{
    class IrisInterfaceService
    {
        /// <summary>
        /// 获取当前目录的版本号
        /// </summary>
        /// <param name="directoryType"></param>
        /// <returns></returns>
        public JObject getDirectoryMaxVersionNO(int directoryType)
        {
            try
            {
                dynamic joInParam = new JObject();
                joInParam.HospitalID = GlobalVariables.hospitalNO;
                joInParam.InterfaceID = GlobalVariables.InterfaceID;
                // The shift means a directoryType of 0 is sent as 1, and 2 is sent as 3.
                // getDirectoryByPagination sends its directoryType as given, without this shift.
                joInParam.HisType = directoryType + 1;// His系统中传过来的是从0开始,要转换为从1开始的

                string strInterfaceCode = "09010037";
                JObject joMessage = JsonHelper.getIrisServiceInparamBaseJson(strInterfaceCode, joInParam);
                InvokeHelper ih = new InvokeHelper(); //由于iris代理目录更新接口需要选择接口，一次获取所有接口的版本号是不可以的
                // The service reply is returned unchanged, so the version number must be read from
                // it by the caller.
                JObject joAllowValue = ih.invokeInsuService(joMessage.ToString(), "获取当前目录最大版本号");
                return joAllowValue;
            }
            catch (Exception ex)
            {
                // Any exception becomes an error object with code -1, so the caller receives a
                // JObject rather than an exception.
                return JsonHelper.getIrisExceptionJson(-1, "获取版本号异常：", ex.Message);
            }
        }

        /// <summary>
        /// 通过分页接口获取IRIS目录
        /// </summary>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="serviceCode"></param>
        /// <param name="directoryType"></param>
        /// <param name="directoryCode"></param>
        /// <param name="directoryName"></param>
        /// <returns></returns>
        public JObject getDirectoryByPagination(int currentPage, int pageSize, string serviceCode, int directoryType, string directoryCode, string directoryName)
        {
            try
            {
                InvokeHelper ih = new InvokeHelper();
                // This method builds its own envelope instead of using
                // getIrisServiceInparamBaseJson. The envelope holds code set to serviceCode, a
                // "params" array with one filter object, and a "pagination" array with one paging
                // object.
                dynamic joParams = new JObject();
                joParams.code = serviceCode;

                dynamic joParam = new JObject();
                joParam.HospitalID = GlobalVariables.hospitalNO;
                joParam.InterfaceID = GlobalVariables.InterfaceID;

                // The directory code and name travel as filters next to the hospital and interface
                // identifiers.
                joParam.Code = directoryCode;
                joParam.Name = directoryName;

                JArray jaParams = new JArray();
                jaParams.Add(joParam);
                joParams.Add("params", JArray.FromObject(jaParams));

                // joParam is reassigned to a new object, so the filter object already placed in
                // jaParams keeps its values.
                joParam = new JObject();
                joParam.pageSize = pageSize;
                joParam.currentPage = currentPage;
                // Empty sort column and order are sent, so the request asks for no particular
                // sorting.
                joParam.sortColumn = "";
                joParam.sortOrder = "";
                joParam.hisType = directoryType;

                JArray jaPagination = new JArray();
                jaPagination.Add(joParam);
                joParams.Add("pagination", JArray.FromObject(jaPagination));

                // The message name here is the method name itself rather than a descriptive label.
                return ih.invokeInsuService(joParams.ToString(), "getDirectoryByPagination");
            }
            catch (Exception ex)
            {
                // A failure returns an error object with code -1, labelled with the method name.
                return JsonHelper.getIrisExceptionJson(-1, "getDirectoryByPagination", ex.Message);
            }
        }

        /// <summary>
        /// 获取当前医院使用的接口信息
        /// </summary>
        /// <returns></returns>
        public JObject getCurrentInterface()
        {
            JObject result = new JObject();
            JObject joTemp = new JObject();
            try
            {
                InvokeHelper ih = new InvokeHelper();
                dynamic joInparam = new JObject();
                joInparam.HospitalDr = GlobalVariables.hospitalDr;
                joInparam.InterfaceID = GlobalVariables.InterfaceID;
                joInparam.InterfaceDr = GlobalVariables.interfaceDr;
                // Interface code 09010003 takes both the Dr identifiers and InterfaceID from
                // GlobalVariables.
                joTemp = (JObject)JsonHelper.getIrisServiceInparamBaseJson("09010003", joInparam);
                JObject joReturn = ih.invokeInsuService(((JObject)joTemp).ToString(), "获取接口信息");

                // 返回结果
                JArray jaInterface = new JArray();
                // result.data is read from the reply. If either key is missing, the indexer on
                // null throws, and the catch turns that into a -100 error.
                jaInterface = JArray.FromObject(joReturn["result"]["data"]); //必须这样写?这样写无法设置JArray的值
                // Only the first element of data is used. An empty array throws here, and the
                // catch below handles it.
                JToken jtInterfaceItem = jaInterface[0];
                if (jtInterfaceItem == null)
                {
                    result = JsonHelper.getIrisExceptionJson(-100, "获取接口信息失败！", "返回值为空");
                }
                // A string element means the service sent back text instead of an interface
                // record. That text is passed along as the error detail.
                if (jtInterfaceItem.Type == JTokenType.String)
                {
                    result = JsonHelper.getIrisExceptionJson(-100, "获取接口信息失败！返回值为字符串", jtInterfaceItem.ToString());
                }
                else
                {
                    // An object element is copied into a new JObject and returned as the interface
                    // record.
                    result = JObject.FromObject(jtInterfaceItem);
                }
                return result;
            }
            catch (Exception ex)
            {
                // Every failure path in this method uses code -100, whereas the directory methods
                // use -1.
                result = JsonHelper.getIrisExceptionJson(-100, "获取接口信息异常！", ex.Message);
                return result;
            }

        }

        #region 登记相关
        /// <summary>
        /// 保存登记信息
        /// </summary>
        /// <returns></returns>
        public JObject saveRegisterInfo(JObject joRegisterInfo, JObject joHisAdmInfo)
        {
            // Fields come from two inputs. Admission ID, patient name, registration ID, state,
            // valid flag, type and operator come from joHisAdmInfo. The insurance details come
            // from joRegisterInfo, read by their lowercase underscored keys.
            dynamic joImParameter2 = new JObject();
            joImParameter2.HospitalDr = GlobalVariables.hospitalDr;//医院ID
            joImParameter2.InterfaceDr = GlobalVariables.interfaceDr;//接口ID

            joImParameter2.admID = JsonHelper.getJsonValue(joHisAdmInfo, "admdr");
            joImParameter2.PatientName = JsonHelper.getJsonValue(joHisAdmInfo, "patname");
            joImParameter2.PersonalNO = JsonHelper.getJsonValue(joRegisterInfo, "psn_no");
            joImParameter2.InsuRegID = JsonHelper.getJsonValue(joHisAdmInfo, "insu_reg_id");
            joImParameter2.RegDate = JsonHelper.getJsonValue(joRegisterInfo, "begntime");//登记时间
            joImParameter2.InsuType = JsonHelper.getJsonValue(joRegisterInfo, "insutype");//险种类型
            joImParameter2.CertificateType = JsonHelper.getJsonValue(joRegisterInfo, "mdtrt_cert_type"); //凭证类型
            joImParameter2.CertificateNO = JsonHelper.getJsonValue(joRegisterInfo, "mdtrt_cert_no"); //凭证编号，比如慢病证编号之类的
            joImParameter2.MedicalType = JsonHelper.getJsonValue(joRegisterInfo, "med_type");
            joImParameter2.AttendDoctorNO = JsonHelper.getJsonValue(joRegisterInfo, "atddr_no");//经治医生工号
            joImParameter2.ChiefPhyDocName = JsonHelper.getJsonValue(joRegisterInfo, "chfpdr_name");//主管医生名称
            joImParameter2.AdmitDiagDesc = JsonHelper.getJsonValue(joRegisterInfo, "adm_diag_dscr");
            joImParameter2.AdmitDepartmentCode = JsonHelper.getJsonValue(joRegisterInfo, "adm_dept_codg"); //入院科室编码
            joImParameter2.AdmitDepartmentName = JsonHelper.getJsonValue(joRegisterInfo, "adm_dept_name"); //入院科室名称
            joImParameter2.AdmBed = JsonHelper.getJsonValue(joRegisterInfo, "adm_bed");
            joImParameter2.MainDiagCode = JsonHelper.getJsonValue(joRegisterInfo, "dscg_maindiag_code"); //医院传过来的是入院诊断，而非健康平台的出院诊断？要传出院诊断
            joImParameter2.MainDiagName = JsonHelper.getJsonValue(joRegisterInfo, "dscg_maindiag_name");
            joImParameter2.MainConditionDdesc = JsonHelper.getJsonValue(joRegisterInfo, "main_cond_dscr");//病情描述
            joImParameter2.DiseasecCode = JsonHelper.getJsonValue(joRegisterInfo, "dise_codg");//病种代码
            joImParameter2.DiseasecName = JsonHelper.getJsonValue(joRegisterInfo, "dise_name");//病种名称
            joImParameter2.OperationCode = JsonHelper.getJsonValue(joRegisterInfo, "oprn_oprt_code");//手术编码
            joImParameter2.OperationName = JsonHelper.getJsonValue(joRegisterInfo, "oprn_oprt_name");//手术名称
            joImParameter2.DiseasecTypeCode = JsonHelper.getJsonValue(joRegisterInfo, "dise_type_code");//疾病类型代码
            // Both area codes come from GlobalVariables rather than from either input object, so
            // they reflect whatever was set last.
            joImParameter2.InsuranceAreaCode = GlobalVariables.hospitalAreaCode;//医院归属的行政区划
            joImParameter2.TreatmentAreaCode = GlobalVariables.patientAreaCode;//病人归属的行政区划
            joImParameter2.RegState = JsonHelper.getJsonValue(joHisAdmInfo, "regstate");//业务状态
            joImParameter2.ValidFlag = JsonHelper.getJsonValue(joHisAdmInfo, "validflag");//有效标志
            joImParameter2.Type = JsonHelper.getJsonValue(joHisAdmInfo, "type");//登记类型参数
            joImParameter2.updateUserID = JsonHelper.getJsonValue(joHisAdmInfo, "updateUserID");//操作员

            InvokeHelper ih = new InvokeHelper();
            // Saving and cancelling share interface code 09010044. What separates them is the
            // payload, such as ValidFlag and CancleRegDate here versus the registration fields.
            string strInterfaceCode = "09010044";
            string strMsgName = "新增登记信息";

            string strReqBody = JsonHelper.getIrisServiceInparamBaseJson(strInterfaceCode, joImParameter2).ToString();
            // This method has no try block, so errors from JSON building or the service call reach
            // the caller.
            return ih.invokeInsuService(strReqBody, strMsgName);
        }

        /// <summary>
        /// 取消登记
        /// </summary>
        /// <param name="joRegisterInfo"></param>
        /// <returns></returns>
        public JObject cancleRegisterInfo(JObject joRegisterInfo)
        {
            dynamic joImParameter2 = new JObject();
            joImParameter2.HospitalDr = GlobalVariables.hospitalDr;
            joImParameter2.InterfaceDr = GlobalVariables.interfaceDr;

            // Keys are read under the same names they are sent with, such as admID and PersonalNO,
            // unlike saveRegisterInfo, which maps from lowercase insurance keys.
            joImParameter2.admID = JsonHelper.getJsonValue(joRegisterInfo, "admID");
            joImParameter2.PersonalNO = JsonHelper.getJsonValue(joRegisterInfo, "PersonalNO"); //参保人员编码
            joImParameter2.InsuRegID = JsonHelper.getJsonValue(joRegisterInfo, "InsuRegID");
            joImParameter2.CancleRegDate = JsonHelper.getJsonValue(joRegisterInfo, "CancleRegDate");
            joImParameter2.Type = JsonHelper.getJsonValue(joRegisterInfo, "Type");
            joImParameter2.ValidFlag = -1; //当取消登记时，使HIS端将业务状态改为失效

            // The operator comes from GlobalVariables.operatorNO, not from the input object as it
            // does when saving.
            joImParameter2.updateUserID = GlobalVariables.operatorNO;//操作员

            InvokeHelper ih = new InvokeHelper();
            string strInterfaceCode = "09010044";
            string strMsgName = "取消登记信息";

            string strReqBody = JsonHelper.getIrisServiceInparamBaseJson(strInterfaceCode, joImParameter2).ToString();
            // This call uses invokeIrisService, while every other method in the class uses
            // invokeInsuService.
            return ih.invokeIrisService(strReqBody, strMsgName);

        }

        /// <summary>
        /// 将登记相关信息返回给医院端
        /// </summary>
        /// <param name="joRegisterInfo"></param>
        /// <param name="jaSession"></param>
        /// <returns></returns>
        public JObject sendRegisterInfoToHis(JObject joRegisterInfo, JArray jaSession)
        {
            InvokeHelper ih = new InvokeHelper();
            // Interface code 05110002 is the only one here outside the 0901 group used by the
            // other calls.
            string strInterfaceCode = "05110002";
            string strMessageName = "将登记信息返回给HIS";

            // The session array is passed as a third argument to the envelope builder, alongside
            // the registration object, which is sent as received.
            string strMessage = JsonHelper.getIrisServiceInparamBaseJson(strInterfaceCode, joRegisterInfo, jaSession).ToString();
            return ih.invokeInsuService(strMessage, strMessageName);
        }
        #endregion
    }
}
