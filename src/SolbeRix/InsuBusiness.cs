/*
 * Initializes the insurance business layer in three ordered steps (component setup, global
 * settings from the input parameter, then a center sign-in) and returns a JSON result string whose
 * code shows which step failed.
 */
using MedicalInsurance.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Forms;

namespace SolbeRix
{
    public partial class InsuBusiness : IInsuBusiness
    {
        #region 变量定义
        private object WelriRenComInstance;
        private Type WelriRenCom;
        #endregion

        public string Init(string InParam)
        {
            string OutResult = string.Empty;

            try
            {
                // Setup failures return code -100, while a failed sign-in or a thrown exception
                // returns -1, so callers can tell the stages apart.
                if (InitCom(out errorMessage) != 1)
                {
                    OutResult = JsonHelper.getIrisExceptionJson(-100, "InitCom失败", "").ToString();
                    return OutResult;
                }


                if(MedicalInsurance.Common.GlobalVariables.Init(InParam) != 0 )
                {
                    OutResult = JsonHelper.getIrisExceptionJson(-100, "GlobalVariables.Init失败", "").ToString();
                    return OutResult;
                }
                MedicalInsurance.Business.CenterBusiness _center = new MedicalInsurance.Business.CenterBusiness();
                JObject OutData;
                if (_center.SignIn(out OutData) != 0)
                {
                    // The sign-in output's err_msg becomes the error detail.
                    OutResult = JsonHelper.getIrisExceptionJson(-1, "签到异常", (string)OutData["err_msg"]).ToString();
                    return OutResult;
                }
                // On success, the errorMessage filled by InitCom is sent as the message alongside
                // the sign-in data.
                OutResult = JsonHelper.getIrisReturnJson(0, errorMessage, OutData).ToString();

                MedicalInsurance.Common.GlobalVariables.writeLog(OutData.ToString());
                return OutResult;
            }
            catch (Exception e)
            {
                OutResult = JsonHelper.getIrisExceptionJson(-1, "Init异常", e.Message).ToString();
                return OutResult;
            }
            finally
            {
                // Runs on every exit path, including early returns and exceptions, so each call
                // logs its input and final result.
                MedicalInsurance.Common.GlobalVariables.writeLog("业务DLL_Init", InParam, OutResult);
            }
        }
    }
}
