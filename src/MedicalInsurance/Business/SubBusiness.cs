/*
 * Sends center envelopes that were built elsewhere and converts the replies into the JSON shapes
 * the callers expect. Download chains two requests: the catalogue transaction yields a file query
 * number and a file name, and a second 9102 request uses them to fetch the file. downDictionary
 * makes one request and wraps the reply.
 */
using MedicalInsurance.Common;
using MedicalInsurance.Helper;
using Newtonsoft.Json.Linq;
using SolbeRix;

namespace MedicalInsurance.Business
{
    /// <summary>
    /// 目录、字典下载：把InsuBusiness.Download组好的中心报文原样发给中心
    /// </summary>
    class SubBusiness
    {
        /// <summary>
        /// 目录下载：目录交易（1301…）返回文件查询号和文件名后，用9102把文件下载到Download目录
        /// </summary>
        /// <param name="envelope">中心报文</param>
        /// <returns>{errorCode, error, filePath}；中心拒绝时为错误JSON</returns>
        public string Download(string envelope)
        {
            CenterServices centerServices = new CenterServices();
            JObject joReturn = JObject.Parse(centerServices.Post(GlobalVariables.centerURL, envelope));
            string errorMessage;
            // A rejected first request stops here, so 9102 is never sent; the error JSON carries
            // -1 and the center's message.
            if (JsonHelper.parseCenterReturnJson(joReturn, out errorMessage) != 0)
            {
                return JsonHelper.getIrisExceptionJson(-1, "目录下载", errorMessage).ToString();
            }
            JObject fsDownloadIn = new JObject();
            fsDownloadIn.Add("file_qury_no", JsonHelper.getJsonValue(joReturn, "output.file_qury_no"));
            fsDownloadIn.Add("filename", JsonHelper.getJsonValue(joReturn, "output.filename"));
            fsDownloadIn.Add("fixmedins_code", GlobalVariables.hospitalNO);
            JObject input = new JObject();
            input.Add("fsDownloadIn", fsDownloadIn);
            return centerServices.Download(GlobalVariables.centerURL, GlobalVariables.SetJsonParam("9102", input.ToString()));
        }

        /// <summary>
        /// 字典下载（1901字典查询）
        /// </summary>
        /// <param name="envelope">中心报文</param>
        /// <returns>{errorCode: infcode, errorMessage: err_msg, result: 中心返回}</returns>
        public string downDictionary(string envelope)
        {
            CenterServices centerServices = new CenterServices();
            JObject joReturn = JObject.Parse(centerServices.Post(GlobalVariables.centerURL, envelope));
            string errorMessage;
            // The center code is passed through whether or not it signals success, with the full
            // center reply as the result.
            int infcode = JsonHelper.parseCenterReturnJson(joReturn, out errorMessage);
            return JsonHelper.getIrisReturnJson(infcode, errorMessage, joReturn).ToString();
        }
    }
}
