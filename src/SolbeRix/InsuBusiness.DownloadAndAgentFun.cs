/*
 * Bridges a host caller's JSON requests to insurance services. Each public method first runs Init
 * on the request and, if parseBusinessJson reports a nonzero code, returns an error JSON with code
 * -100. Download reads the first element of params, signs in through CenterBusiness and hands the
 * data to SubBusiness. AgentFun opens a WinForms dialog chosen by businessType, and
 * PlatformDirectConnect forwards params[0] to a center service under funNO. InitCom separately
 * creates a COM object from its ProgID and calls its init method. The three public methods share
 * the errorMessage field as the out target of the init check.
 */
using System;
using System.Windows.Forms;
using MedicalInsurance;
using MedicalInsurance.Common;
using MedicalInsurance.Business;
using MedicalInsurance.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection;

namespace SolbeRix
{
    public partial class InsuBusiness : IInsuBusiness
    {
        #region 变量定义
        private WelriRenEncrypt yhEncrypt = new WelriRenEncrypt();
        private readonly InvokeHelper invoker = new InvokeHelper();
        private InsuServices iServices = new InsuServices();
        private CenterServices cBusServices = new CenterServices();
        private object Jo = new JObject();
        /// <summary>
        /// Written by parseBusinessJson in Download, AgentFun and PlatformDirectConnect, so it
        /// holds the text from whichever init check ran last.
        /// </summary>
        private string errorMessage = "";
        private string result = "";
        private int errorCode = 0;
        private Common common = new Common();

        #endregion
        #region 加载动态链接库
        /// <summary>
        /// Returns the code that the COM method yh_CHS_init writes into its first argument, or -1
        /// when the type can't be resolved or any step throws. Msg reports success or the failure,
        /// and the finally block logs the outcome on every path.
        /// </summary>
        private int InitCom(out string Msg)
        {
            string str = "";
            try
            {
                //根据ProgID获得COM对象
                String ProgID = "WelriRen.CHS.InterfaceSCS";
                // If resolving the ProgID throws NotImplementedException, the type is taken
                // instead from an object created through the Visual Basic CreateObject helper.
                try { WelriRenCom = Type.GetTypeFromProgID(ProgID); }
                catch (NotImplementedException) { WelriRenCom = Microsoft.VisualBasic.Interaction.CreateObject(ProgID).GetType(); }

                //如果返回值不是null则创建COM实例
                if (WelriRenCom != null)
                {
                    //创建COM实例
                    WelriRenComInstance = Activator.CreateInstance(WelriRenCom);

                    //调用实例方法.参数....

                    Object[] args = new Object[2];
                    // Both arguments start with defaults, so if the COM method writes nothing
                    // back, the method returns 0.
                    args[0] = 0;
                    args[1] = "";

                    // Marks both arguments as by-reference so the COM call can write its return
                    // code and message back into args, which are read afterwards.
                    ParameterModifier[] mods = new ParameterModifier[1];
                    mods[0] = new ParameterModifier(2);
                    mods[0][0] = true;
                    mods[0][1] = true;
                    WelriRenCom.InvokeMember("yh_CHS_init", System.Reflection.BindingFlags.InvokeMethod, null, WelriRenComInstance, args, mods, null, null);
                    Msg = "加载成功!";
                    str = Msg + "\r\n 返回值：" + args[0].ToString() + "\r\n 返参：" + args[1].ToString();
                    // The unboxing cast requires the COM side to leave an int in args[0]. Any
                    // other type throws here and is handled by the catch, which returns -1.
                    return (int)args[0];
                }
                else
                {
                    Msg = "加载失败！";
                    str = Msg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                Msg = "初始化异常！" + ex.Message;
                str = Msg;
                return -1;
            }
            finally
            {
                GlobalVariables.writeLog("InitCom", "", str);
            }
        }
        #endregion

        #region 下载
        /// <summary>
        /// 下载需要调用的函数
        /// </summary>
        /// <param name="InParam"></param>
        /// <returns></returns>
        public String Download(String InParam)
        {
            string outParam = string.Empty;
            try
            {
                
                // Init must succeed before anything else runs. On failure, the method returns
                // before reading params or signing in.
                JObject irisInitResult = JObject.Parse(Init(InParam));
                if (JsonHelper.parseBusinessJson(irisInitResult, out errorMessage) != 0)
                {
                    outParam = JsonHelper.getIrisExceptionJson(-100, "Business.Download", "初始化失败：" + errorMessage).ToString();
                    return outParam;
                }
                JObject Jo = JObject.Parse(InParam);
                // Only params[0] is used, so an empty or missing params array throws and ends in
                // the catch with a -100 error JSON.
                JArray jarr = (JArray)Jo["params"];

                JObject tempJo = JObject.FromObject(jarr[0]);

                GlobalVariables.printGlobalVariablesVlaue();
                CenterBusiness cb = new CenterBusiness();
                JObject resultJson;
                // Sign-in runs before every dispatch. Its resultJson is not inspected, so the
                // download proceeds whatever sign-in returned.
                cb.SignIn(out resultJson);

                // The downstream payload carries only the data node of params[0]. funNO from the
                // same element is passed alongside it through SetJsonParam.
                dynamic inparams = new JObject();
                inparams.data = tempJo["data"];
                string funNo = (string)tempJo["funNO"];
                // businessType must match these spellings exactly. Any other value leaves outParam
                // empty, so an empty string is returned.
                switch (tempJo["businessType"].ToString())
                {
                    case "DirectoryDownload":
                        SubBusiness insuBus = new SubBusiness();
                        outParam = insuBus.Download(GlobalVariables.SetJsonParam(funNo, inparams.ToString()));
                        break;

                    case "DictionayDownload":
                        SubBusiness insuBus1 = new SubBusiness();
                        outParam = insuBus1.downDictionary(GlobalVariables.SetJsonParam(funNo, inparams.ToString()));
                        break;

                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                outParam = JsonHelper.getIrisExceptionJson(-100, "Download", ex.Message).ToString();
            }
            finally
            {
                // Runs after the early init-failure return too, so every call logs both its input
                // and its result.
                GlobalVariables.writeLog("Download", InParam, outParam);

            }
            return outParam;
        }

        #endregion

        #region  代办调用程序
        public string AgentFun(string InParam)
        {
            string outParam = string.Empty;
            try
            {
                // Reports an init failure with the same "Business.Download" label used by
                // Download.
                JObject irisInitResult = JObject.Parse(Init(InParam));
                GlobalVariables.writeLog("1");
                if (JsonHelper.parseBusinessJson(irisInitResult, out errorMessage) != 0)
                {
                    outParam = JsonHelper.getIrisExceptionJson(-100, "Business.Download", "初始化失败：" + errorMessage).ToString();
                    return outParam;
                }
                GlobalVariables.writeLog("2");
                JObject jo = JObject.Parse(InParam);
                JArray sessionStr = JArray.FromObject(jo["session"]);
                JArray paramsNode = (JArray)jo["params"];
                string businessType = jo["businessType"].ToString();
                // JObject.Parse throws on text that isn't a JSON object. That exception lands in
                // the catch, so the caller gets the plain "YC" string.
                JObject interfaceinfo = JObject.Parse(JsonHelper.getJsonValue(jo, "interfaceinfo"));
                GlobalVariables.writeLog("3");

                GlobalVariables.writeLog(businessType);
                switch (businessType)
                {
                    case "BasicData"://登记下载

                        // BasicData, Log, RecordUpload and HospitalRegister only show their type
                        // name in a message box, then fall through to the code-0 reply.
                        MessageBox.Show(businessType);
                        break;

                    case "Exception"://异常处理
                        MedicalInsurance.Forms.HandleException frm1 = new MedicalInsurance.Forms.HandleException();
                        // The dialog result is not acted on; the case simply breaks after the
                        // dialog closes.
                        if (frm1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {

                        }
                        break;

                    case "CheckAndClearing"://对账与清算
                        GlobalVariables.writeLog("4");
                        MedicalInsurance.Forms.Clearing frm = new MedicalInsurance.Forms.Clearing();
                        GlobalVariables.writeLog("5");
                        if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {

                        }
                        // Returns a code-0 reply with an empty message as soon as the clearing
                        // dialog closes, bypassing the final return.
                        return JsonHelper.getIrisReturnJson(0, "", null).ToString();

                    case "Print"://打印
                        string strInsuAdmObj = JsonHelper.getJsonValue(jo, "insuAdmObj");
                        // An empty insuAdmObj opens the checklist with no admission data.
                        // Otherwise, the text is parsed and passed to the form's constructor.
                        if (strInsuAdmObj == "")
                        {
                            MedicalInsurance.Forms.SettlementChecklist frm2 = new MedicalInsurance.Forms.SettlementChecklist();
                            if (frm2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {

                            }
                        } else
                        {
                            JObject insuadmobj = JObject.Parse(strInsuAdmObj);
                            MedicalInsurance.Forms.SettlementChecklist frm2 = new MedicalInsurance.Forms.SettlementChecklist(insuadmobj);
                            if (frm2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {

                            }
                        }
                        return JsonHelper.getIrisReturnJson(0, "", null).ToString();

                    case "Log"://查看接口日志 
                        MessageBox.Show(businessType);
                        break;
                    case "RecordUpload"://电子病历上传
                        MessageBox.Show(businessType);
                        break;
                    case "HospitalRegister": //医院登记
                        MessageBox.Show(businessType);
                        break;

                    // Shown modally and maximized; the method waits until the window closes.
                    case "MutualAid":
                        MedicalInsurance.Forms.MutualAid frmPopup = new MedicalInsurance.Forms.MutualAid();
                        frmPopup.WindowState = FormWindowState.Maximized;
                        frmPopup.ShowDialog();
                        break;
                    default:
                        // An unknown type is still answered with code 0, carrying this message
                        // text as the message.
                        outParam = "传入的业务编码不对！";
                        break;
                }
                return JsonHelper.getIrisReturnJson(0, outParam, null).ToString();
            }
            catch (Exception ex)
            {
                GlobalVariables.writeLog(ex.Message);
                // Errors are returned as the bare string "YC" rather than JSON, with only the
                // exception message logged.
                return "YC";
            }
        }
        #endregion

        /// <summary>
        /// 平台直连交易
        /// </summary>
        /// <param name="InParam"></param>
        /// <returns></returns>
        public string PlatformDirectConnect(string InParam)
        {
            string str = "";
            string outParam = "";
            try
            {
                // The request is compressed before logging, and the response is logged the same
                // way in finally, so both ends of each call are recorded.
                GlobalVariables.writeLog("PlatformDirectConnect 入参:" + JsonHelper.Compress(InParam));
                JObject irisInitResult = JObject.Parse(Init(InParam));
                if (JsonHelper.parseBusinessJson(irisInitResult, out errorMessage) != 0)
                {
                    outParam = JsonHelper.getIrisExceptionJson(-100, "Business.Download", "初始化失败：" + errorMessage).ToString();
                    return outParam;
                }
                JObject jo = JObject.Parse(InParam);
                JArray sessionStr = JArray.FromObject(jo["session"]);
                JArray paramsNode = (JArray)jo["params"];
                string businessType = jo["businessType"].ToString();
                // Only the first params element is forwarded. Unlike Download, funNO is read from
                // the top level of the request, not from this element.
                JObject param = JObject.FromObject(paramsNode[0]);
                JObject interfaceinfo = (JObject)jo["interfaceinfo"];
                string funNo = JsonHelper.getJsonValue(jo, "funNO");


                InvokeHelper invokeHelper = new InvokeHelper();
                // Assigned before the center call. Because it is a shared global, it keeps this
                // value after the method returns.
                GlobalVariables.patientAreaCode = JsonHelper.getJsonValue(jo, "insuplc_admdvs");
                JObject output = invokeHelper.InvokeCenterService(funNo, param.ToString());
                // A nonzero result from parseCenterReturnJson becomes a -1 error JSON carrying its
                // message. Otherwise, the raw center output is wrapped with code 0.
                if (JsonHelper.parseCenterReturnJson(output, out str) != 0)
                {
                    outParam = JsonHelper.getIrisExceptionJson(-1, "平台直连错误", str).ToString();
                    return outParam;
                }
                else
                {
                    outParam = JsonHelper.getIrisReturnJson(0, "", output).ToString();
                    return outParam;

                }


            }
            catch (Exception ex)
            {
                // Any exception, including a missing params element, is reported with code -1
                // instead of the -100 used for init failures.
                outParam = JsonHelper.getIrisExceptionJson(-1, "PlatformDirectConnect 交易", ex.Message).ToString();
                return outParam;

            }
            finally
            {
                GlobalVariables.writeLog("PlatformDirectConnect 出参：" + JsonHelper.Compress(outParam));
            }
        }
    }
}
