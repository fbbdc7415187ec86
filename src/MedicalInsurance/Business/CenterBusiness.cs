/*
 * Builds JSON requests from operator and hospital settings in GlobalVariables and passes them to
 * InvokeHelper. DownDirecotry sends a version under the "Download" entry. SignIn sends the
 * operator number, MAC and IP as service "9001", parses the reply, and on success stores its
 * sign_no in GlobalVariables.signno.
 */
using MedicalInsurance.Common;
using MedicalInsurance.Helper;
using Newtonsoft.Json.Linq;
using System;

namespace MedicalInsurance.Business
{
    class CenterBusiness
    {
        public JObject DownDirecotry(string funNO, string ver)
        {
            try
            {
                dynamic joRtn = new JObject();
                JArray jaData = new JArray();
                dynamic jo = new JObject();
                jo.ver = ver;
                dynamic joOut = new JObject();
                joOut.data = jo;
                // The params array holds one element, e.g. ver "1.0" gives
                // [{"data":{"ver":"1.0"}}].
                jaData.Add(joOut);
                joRtn.code = "";
                joRtn.Add("params", JArray.FromObject(jaData));
                joRtn.hospitalNO = GlobalVariables.hospitalNO;
                joRtn.hospitalName = GlobalVariables.hospitalName;
                joRtn.InterfaceID = GlobalVariables.InterfaceID;
                joRtn.businessType = "DirectoryDownload";
                joRtn.funNO = funNO;
                joRtn.operatorNO = GlobalVariables.operatorNO;
                joRtn.operatorName = GlobalVariables.operatorName;
                InvokeHelper objInvokeHelper = new InvokeHelper();
                return objInvokeHelper.businessDLLInvoke("Download", joRtn.ToString());
            }
            catch (Exception exp)
            {
                // Errors while building or invoking come back as an error JSON with code -1 rather
                // than being thrown.
                return JsonHelper.getIrisExceptionJson(-1, "DownDirecotry:", exp.Message);
            }
        }
        /// <summary>
        /// 签到,同步
        /// </summary>
        /// <returns></returns>
        public Int32 SignIn(out JObject joRtn)
        {
            string retMsg = "";
            try
            {
                dynamic jo = new JObject();
                dynamic joOut = new JObject();
                jo.opter_no = GlobalVariables.operatorNO;
                Common.Common objComm = new Common.Common();
                jo.mac = objComm.GetMAC();
                jo.ip = objComm.GetIP();
                joOut.signin = jo;
                InvokeHelper objInvokeHelper = new InvokeHelper();
                // If the reply is not valid JSON, Parse throws and the catch returns -2.
                retMsg = objInvokeHelper.InvokeCenterService("9001", (string)joOut.ToString()).ToString();
                GlobalVariables.writeLog("加密了嘛？");
                joRtn = JObject.Parse(retMsg);

                // Returns 0 when infcode is "0" and -1 for any other infcode. A missing infcode or
                // sign_no path throws, which gives -2.
                if (joRtn["infcode"].ToString() == "0")
                {
                    GlobalVariables.signno = joRtn["output"]["signinoutb"]["sign_no"].ToString();
                    return 0;
                }
                else
                    return -1;
            }
            catch (Exception exp)
            {
                // The out parameter must be assigned here too, so a fallback object carries
                // infcode -1 and the raw reply, if any, joined to the exception message.
                joRtn = new JObject();
                joRtn.Add("infcode", -1);
                joRtn.Add("err_msg", retMsg + exp.Message);
                return -2;
            }
        }
    }
}
