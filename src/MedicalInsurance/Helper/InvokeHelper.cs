/*
 * Posts JSON over HTTP to several configured endpoints (the iris, HIS and insurance services, the
 * center URL and the mutual-aid center URL), parses each reply into a JObject and turns failures
 * into error JObjects instead of throwing. Endpoints, authorization values, logging and context
 * fields all come from GlobalVariables, so the class itself keeps no state between calls. Each
 * center call, once finished, also posts a copy of its request and reply through
 * invokeInsuService, so one center call costs two HTTP requests. The public InvokeCenterService
 * entry points wrap the payload, send it, and then decide from an INI flag per function number
 * whether to decrypt the "output" field. The download methods stream a reply body straight into a
 * file under a Download folder.
 */
using SolbeRix;
using MedicalInsurance.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace MedicalInsurance.Helper
{
    /// <summary>
    /// Has no fields and each method builds its own request, so any instance can serve any call and
    /// instances can be created freely.
    /// </summary>
    class InvokeHelper
    {
        public int businessDLLInvoke(string methodName, string inParam, ref string outParam, ref string ErrorMessage)
        {


            return 0;
        }

        public JObject businessDLLInvoke(string methodName, string inParam)
        {

            return new JObject();
        }

        #region invokeIrisService调用iris感知服务
        /// <summary>
        /// invokeIrisService调用iris感知服务
        /// </summary>
        /// <param name="data">请求数据</param>
        /// <param name="serviceDesc">服务描述信息用于记录日志</param>
        /// <returns></returns>
        public JObject invokeIrisService(string data, string serviceDesc)
        {
            // sResult holds the raw reply and is what the finally block logs; on failure it is
            // replaced with the serialized error JSON, so the log shows what the caller actually
            // received.
            string sResult = "";//HTTP应答信息
            // Starts empty so the finally block can still build its log label if a failure happens
            // before the URL is assembled.
            string url = "";
            JObject jsonResult = new JObject();
            try
            {
                // IP and path are joined with exactly one slash, so a configured IP "A" and URL
                // "B" give "A/B"; a trailing slash on the IP or a leading one on the path would
                // give a double slash.
                url = string.Format("{0}/{1}", GlobalVariables.irisServiceIP, GlobalVariables.irisServiceURL);
                //创建请求
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                // The protocol flags set just above are process-wide ServicePointManager state, so
                // they also govern every later request in the process, including the center calls
                // that do not set them.
                var req = (HttpWebRequest)WebRequest.Create(url);
                //转JSON字符串
                byte[] postData = Encoding.GetEncoding("UTF-8").GetBytes(data);

                //配置请求信息
                req.Method = "POST";
                // ContentLength must be the UTF-8 byte count, not the string length: "医保" is 2
                // characters but 6 bytes, and a mismatched length would make the write below fail
                // or the request be cut short.
                req.ContentLength = postData.Length;
                req.ContentType = "application/json";
                // The header value is passed through verbatim from GlobalVariables; no scheme
                // prefix or encoding is added here.
                req.Headers.Add("Authorization", GlobalVariables.irisServiceAuthorization);
                // At most one redirect is followed; a second one raises a WebException, which the
                // catch below turns into error JSON.
                req.MaximumAutomaticRedirections = 1;
                req.AllowAutoRedirect = true;

                // The whole body has to be written and the stream closed before GetResponse,
                // because the request was declared with a fixed ContentLength.
                Stream outstream = req.GetRequestStream();
                outstream.Write(postData, 0, postData.Length);
                outstream.Close();
                //发送请求获取返回值
                var res = (HttpWebResponse)req.GetResponse();
                // The reply is decoded as UTF-8 whatever charset the server declares.
                var sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8);
                sResult = sr.ReadToEnd();
                sr.Close();
                res.Close();
                // Parse throws if the reply is not a JSON object (an array or an HTML error page,
                // for example), and that lands in the catch like any transport failure.
                jsonResult = JObject.Parse(sResult);
                return jsonResult;
            }
            catch (Exception ex)
            {
                // Every failure becomes error JSON from JsonHelper with code -1 and the caller's
                // serviceDesc, so callers inspect the returned object rather than catching
                // exceptions.
                jsonResult = JsonHelper.getIrisExceptionJson(-1, serviceDesc, ex.Message);
                sResult = JsonConvert.SerializeObject(jsonResult);
                return jsonResult;
            }
            finally
            {
                // Runs after both returns, logging "serviceDesc(url)" together with the request
                // and the reply text.
                GlobalVariables.writeLog(string.Format("{0}({1})", serviceDesc, url), data, sResult);
            }
        }
        #endregion

        #region invokeCenterService调用中心服务
        /// <summary>
        /// Posts to GlobalVariables.centerURL with no Authorization header and default redirect
        /// handling; afterwards the finally block both logs the exchange and sends it to
        /// saveCenterTradeLogToDB.
        /// </summary>
        private JObject invokeCenterService(string data)
        {
            // The finally block logs jsonResult.ToString() rather than this string, so the log
            // holds the JSON the caller received.
            string sResult = "";//HTTP应答信息
            JObject jsonResult = new JObject();
            try
            {
                //创建请求
                var req = (HttpWebRequest)WebRequest.Create(GlobalVariables.centerURL);

                //配置请求信息
                req.Method = "POST";
                req.ContentType = "application/json";
                //转JSON字符串
                byte[] postData = System.Text.Encoding.UTF8.GetBytes(data);
                // Byte length of the UTF-8 body, which differs from data.Length whenever the
                // payload holds non-ASCII text.
                req.ContentLength = postData.Length;
                //发送请求获取返回值
                Stream outstream = req.GetRequestStream();
                outstream.Write(postData, 0, postData.Length);
                outstream.Close();

                HttpWebResponse HttpWResp;
                // HttpWebRequest raises WebException for HTTP error statuses as well as for
                // network failures; both cases return -99 error JSON here without reading any
                // error body.
                try
                {
                    HttpWResp = (HttpWebResponse)req.GetResponse();
                }
                catch (WebException ex)
                {
                    HttpWResp = ex.Response as HttpWebResponse; //如果调用异常，就将异常的错误信息获得                                                                                   
                    jsonResult = JsonHelper.getIrisExceptionJson(-99, "centerServeiceInvok中获得响应流异常", ex.Message);
                    return jsonResult;
                }
                var receiveStream = HttpWResp.GetResponseStream();
                // StreamReader defaults to UTF-8 here, matching the encoding of the request body.
                var readerStream = new StreamReader(receiveStream);
                sResult = readerStream.ReadToEnd();
                readerStream.Close();
                // A reply that is not a JSON object throws here and falls to the outer catch.
                jsonResult = JObject.Parse(sResult);
                return jsonResult;
            }
            catch (Exception ex)
            {
                sResult = "调用中心服务异常" + ex.Message;
                // When Parse fails, jsonResult is still the empty object created above, so the
                // caller gets {"infcode": -1, "err_msg": message}, which has a different shape
                // from the JsonHelper error JSON used for the -99 case.
                jsonResult.Add("infcode", -1);
                jsonResult.Add("err_msg", ex.Message);
                return jsonResult;
            }
            finally
            {
                // The finally block also runs after the -99 and -1 returns, so failed calls are
                // logged and saved too.
                GlobalVariables.writeLog(string.Format("centerServeiceInvok({0})", GlobalVariables.centerURL), data, jsonResult.ToString());
                // This posts again through invokeInsuService, so the latency of the database log
                // adds to every center call; saving parses data as JSON, so a non-JSON request is
                // logged to file but not to the database.
                saveCenterTradeLogToDB(data, jsonResult.ToString());
            }
        }

        /// <summary>
        /// Same flow as the overload above, but posts to a caller-given URL;
        /// InvokeCenterServiceOfMutualAid uses it with GlobalVariables.mutualAidCenterURL.
        /// </summary>
        private JObject invokeCenterService(string data, string centerURL)
        {
            string sResult = "";//HTTP应答信息
            JObject jsonResult = new JObject();
            try
            {
                //创建请求
                var req = (HttpWebRequest)WebRequest.Create(centerURL);

                //配置请求信息
                req.Method = "POST";
                req.ContentType = "application/json";
                //转JSON字符串
                byte[] postData = System.Text.Encoding.UTF8.GetBytes(data);
                req.ContentLength = postData.Length;
                //发送请求获取返回值
                Stream outstream = req.GetRequestStream();
                outstream.Write(postData, 0, postData.Length);
                outstream.Close();

                HttpWebResponse HttpWResp;
                try
                {
                    HttpWResp = (HttpWebResponse)req.GetResponse();
                }
                catch (WebException ex)
                {
                    HttpWResp = ex.Response as HttpWebResponse; //如果调用异常，就将异常的错误信息获得                                                                                   
                    jsonResult = JsonHelper.getIrisExceptionJson(-99, "centerServeiceInvok中获得响应流异常", ex.Message);
                    return jsonResult;
                }
                var receiveStream = HttpWResp.GetResponseStream();
                var readerStream = new StreamReader(receiveStream);
                sResult = readerStream.ReadToEnd();
                readerStream.Close();
                jsonResult = JObject.Parse(sResult);
                return jsonResult;
            }
            catch (Exception ex)
            {
                sResult = "调用中心服务异常" + ex.Message;
                jsonResult.Add("infcode", -1);
                jsonResult.Add("err_msg", ex.Message);
                return jsonResult;
            }
            finally
            {
                GlobalVariables.writeLog(string.Format("centerServeiceInvok({0})", centerURL), data, jsonResult.ToString());
                saveCenterTradeLogToDB(data, jsonResult.ToString());
            }
        }

        /// <summary>
        /// 通用医保服务请求
        /// </summary>
        public JObject InvokeCenterService(string funNO, string data)
        {
            // The body actually sent is whatever GlobalVariables.SetJsonParam builds from funNO
            // and data, not data itself.
            string strContent = GlobalVariables.SetJsonParam(funNO, data);
            string errorMessage = "";
            List<string> funNOs = new List<string>();
            funNOs.Add("1101");
            funNOs.Add("2102");
            funNOs.Add("2102");
            funNOs.Add("2201");
            funNOs.Add("2207");
            funNOs.Add("2207A");
            funNOs.Add("2401");
            funNOs.Add("2601"); //感知范畴
            funNOs.Add("3201");
            funNOs.Add("3202");
            funNOs.Add("3203");
            funNOs.Add("S2101");
            funNOs.Add("2304");
            funNOs.Add("S3501");
            funNOs.Add("S3203");

            // Starts as an empty object so the catch can still add infcode and err_msg if the
            // failure comes before jo is replaced.
            JObject jo = new JObject();
            try//发送数据，并接收返回数据
            {
                // invokeCenterService already converts transport and parse failures into JSON
                // carrying infcode, so an error reply arrives here as an ordinary jo.
                jo = invokeCenterService(strContent);
                // Reads EncrypInfo.ini from GlobalVariables.currentDirectory, section
                // "<InterfaceID>_FUNNO" and key funNO; with InterfaceID "X" and funNO "2207" that
                // is key 2207 in section X_FUNNO. Only the exact value "1" turns on decryption,
                // and the file is read on every call, so edits apply to the next reply.
                IniFile ini = new IniFile(GlobalVariables.currentDirectory + "\\EncrypInfo.ini");
                string strFunNO = ini.ReadValue(GlobalVariables.InterfaceID + "_FUNNO", funNO);
                GlobalVariables.writeLog(strFunNO);
                GlobalVariables.writeLog(funNO);
                bool bolIsEncrypInfo = strFunNO == "1";

                if (!bolIsEncrypInfo)
                {
                    return jo;
                }
                else//解密并拆入data
                {
                    WelriRenEncrypt yh = new WelriRenEncrypt();
                    // A non-zero result from parseCenterReturnJson marks an error reply; it is
                    // returned untouched, without decrypting, and errorMessage is discarded.
                    if (JsonHelper.parseCenterReturnJson(jo, out errorMessage) != 0)
                    {
                        return jo;
                    }
                    // The "output" field comes back as an encrypted string. Its decrypted text
                    // must be a JSON object, which replaces the string in place so that callers
                    // read jo["output"] as an object whether or not decryption was enabled.
                    string strContent1 = JsonHelper.getJsonValue(jo, "output");
                    strContent1 = yh.Decrypt(strContent1);
                    GlobalVariables.writeLog("output明文：" + strContent1);

                    jo["output"] = JObject.Parse(strContent1);
                    GlobalVariables.writeLog("解析后返参" + jo.ToString());
                    return jo;
                }
            }
            catch (Exception ex)
            {
                // Existing fields are kept. If a reply carrying infcode 0 fails to decrypt, jo
                // still says infcode 0 and gains err_msg only if the reply had none.
                if (jo["infcode"] == null)
                {
                    jo.Add("infcode", -1);
                }
                if (jo["err_msg"] == null)
                {
                    jo.Add("err_msg", ex.Message);
                }
                return jo;
            }
        }
        /// <summary>
        /// 通用医保服务请求
        /// </summary>
        public JObject InvokeCenterServiceOfMutualAid(string funNO, string data)
        {
            // Same flow as InvokeCenterService, except that the envelope comes from
            // SetJsonParamOfMutualAid and is posted to mutualAidCenterURL; the INI lookup uses the
            // same section and keys, so one flag per funNO governs both paths.
            string strContent = GlobalVariables.SetJsonParamOfMutualAid(funNO, data);
            string errorMessage = "";
            List<string> funNOs = new List<string>();
            funNOs.Add("1101");
            funNOs.Add("2102");
            funNOs.Add("2102");
            funNOs.Add("2201");
            funNOs.Add("2207");
            funNOs.Add("2207A");
            funNOs.Add("2401");
            funNOs.Add("2601"); //感知范畴
            funNOs.Add("3201");
            funNOs.Add("3202");
            funNOs.Add("3203");
            funNOs.Add("S2101");
            funNOs.Add("2304");
            funNOs.Add("S3501");
            funNOs.Add("S3203");

            JObject jo = new JObject();
            try//发送数据，并接收返回数据
            {
                // The URL overload still logs the exchange and saves it to the database, just like
                // the default center call.
                jo = invokeCenterService(strContent, GlobalVariables.mutualAidCenterURL);
                IniFile ini = new IniFile(GlobalVariables.currentDirectory + "\\EncrypInfo.ini");
                string strFunNO = ini.ReadValue(GlobalVariables.InterfaceID + "_FUNNO", funNO);
                GlobalVariables.writeLog(strFunNO);
                GlobalVariables.writeLog(funNO);
                bool bolIsEncrypInfo = strFunNO == "1";

                if (!bolIsEncrypInfo)
                {
                    return jo;
                }
                else//解密并拆入data
                {
                    WelriRenEncrypt yh = new WelriRenEncrypt();
                    if (JsonHelper.parseCenterReturnJson(jo, out errorMessage) != 0)
                    {
                        return jo;
                    }
                    string strContent1 = JsonHelper.getJsonValue(jo, "output");
                    strContent1 = yh.Decrypt(strContent1);
                    GlobalVariables.writeLog("output明文：" + strContent1);

                    jo["output"] = JObject.Parse(strContent1);
                    GlobalVariables.writeLog("解析后返参" + jo.ToString());
                    return jo;
                }
            }
            catch (Exception ex)
            {
                if (jo["infcode"] == null)
                {
                    jo.Add("infcode", -1);
                }
                if (jo["err_msg"] == null)
                {
                    jo.Add("err_msg", ex.Message);
                }
                return jo;
            }
        }
        /// <summary>
        /// 通用医保服务请求表格下载数据包针对独立路径
        /// </summary>
        public JObject centerServiceDownload(string data)
        {
            // Expects data to be JSON carrying input.fsDownloadIn.filename; that name decides the
            // target file, and the raw data is posted unwrapped to centerURL with no database
            // trade log.
            string result = string.Empty;
            int errorCode = 0;
            string filepath = "";
            string logResult = "";
            try
            {

                JObject jo = JObject.Parse(data);
                string filename = (string)jo["input"]["fsDownloadIn"]["filename"];
                // Uses Environment.CurrentDirectory, not GlobalVariables.currentDirectory as the
                // INI lookup does, so the two folders differ if the process working directory
                // changes.
                filepath = System.Environment.CurrentDirectory + "\\Download\\" + filename;
                if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Download"))
                {
                    DirectoryInfo directoryInfo = Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Download");
                }
                // Deleting first and then opening with FileMode.Append gives a fresh file; Append
                // on its own would add to the old contents.
                if (File.Exists(filepath))
                {
                    File.Delete(filepath);
                }
                // FileShare.ReadWrite lets other processes open the file while the download is
                // still being written.
                FileStream output = new FileStream(filepath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                // Unlike invokeCenterService, no envelope is built: data must already be the
                // complete request body.
                var http_req = (HttpWebRequest)WebRequest.Create(GlobalVariables.centerURL);
                //配置请求信息
                http_req.Method = "POST";
                http_req.ContentType = "application/json";
                //转JSON字符串
                byte[] postData = System.Text.Encoding.UTF8.GetBytes(data);
                http_req.ContentLength = postData.Length;
                Stream writer;
                try
                {
                    writer = http_req.GetRequestStream();
                }
                catch (Exception e)
                {
                    writer = null;
                    errorCode = -100;
                    result = "连接服务器失败!";
                }
                writer.Write(postData, 0, postData.Length);
                writer.Close();
                // HTTP error statuses throw WebException here and go to the outer catch, which
                // reports errorCode -100 and no filePath.
                var httpRsp = http_req.GetResponse() as HttpWebResponse;
                Stream ServerSideStream = httpRsp.GetResponseStream();
                //定义一个缓冲区用于接收数据 
                byte[] buffer = new byte[1024];
                //被读取的总数据量 
                int totalCount = 0;
                // Copies in 1024-byte chunks until Read returns 0. A 2500-byte reply reads 1024,
                // 1024, 452 and then 0, leaving totalCount at 2500.
                int length = ServerSideStream.Read(buffer, 0, buffer.Length);
                //while 循环读取文件数据，不断写入文本流 
                while (length > 0)
                {
                    totalCount = totalCount + length;
                    output.Write(buffer, 0, length);
                    length = ServerSideStream.Read(buffer, 0, buffer.Length);
                }
                //释放资源 
                output.Close();
                // The file stream is closed before the success JSON is built, so the returned path
                // points at a complete file.
                ServerSideStream.Close();
                // Setting properties on the dynamic JObject adds the keys errorCode (0 here),
                // error (empty) and filePath.
                dynamic joResult = new JObject();
                joResult.errorCode = errorCode;
                joResult.error = result;
                joResult.filePath = filepath;
                logResult = joResult.ToString();
                return (JObject)joResult;
            }
            catch (Exception ex)
            {
                // Failure JSON carries errorCode -100 and the exception message but no filePath,
                // so callers can test for filePath to tell success from failure.
                errorCode = -100;
                result = ex.Message;
                dynamic jo = new JObject();
                jo.errorCode = errorCode;
                jo.error = result;
                logResult = jo.ToString();
                return (JObject)jo;
            }
            finally
            {
                // Logs the request and the JSON returned on both paths; there is no database save
                // here.
                GlobalVariables.writeLog("centerServiceDownload", data, logResult);
            }

        }
        /// <summary>
        /// 通用医保服务请求表格下载数据包
        /// </summary>
        public JObject centerServiceDownload(string fileName, string data)
        {
            string result = string.Empty;
            int errorCode = 0;
            string filepath = "";
            string logResult = "";
            try
            {
                JObject jo = JObject.Parse(data);
                filepath = System.Environment.CurrentDirectory + "\\Download\\" + fileName;
                if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Download"))
                {
                    DirectoryInfo directoryInfo = Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Download");
                }
                if (File.Exists(filepath))
                {
                    File.Delete(filepath);
                }
                // Delete-then-Append again yields a fresh file even when a download with the same
                // name already exists.
                FileStream output = new FileStream(filepath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                var http_req = (HttpWebRequest)WebRequest.Create(GlobalVariables.centerURL);
                //配置请求信息
                http_req.Method = "POST";
                http_req.ContentType = "application/json";
                //转JSON字符串
                byte[] postData = System.Text.Encoding.UTF8.GetBytes(data);
                http_req.ContentLength = postData.Length;
                Stream writer;
                try
                {
                    writer = http_req.GetRequestStream();
                }
                catch (Exception e)
                {
                    writer = null;
                    errorCode = -100;
                    result = "连接服务器失败!";
                }
                writer.Write(postData, 0, postData.Length);
                writer.Close();
                var httpRsp = http_req.GetResponse() as HttpWebResponse;
                Stream ServerSideStream = httpRsp.GetResponseStream();
                //定义一个缓冲区用于接收数据 
                byte[] buffer = new byte[1024];
                //被读取的总数据量 
                int totalCount = 0;
                // Same 1024-byte copy loop; it ends when Read returns 0 at the end of the reply
                // body.
                int length = ServerSideStream.Read(buffer, 0, buffer.Length);
                //while 循环读取文件数据，不断写入文本流 
                while (length > 0)
                {
                    totalCount = totalCount + length;
                    output.Write(buffer, 0, length);
                    length = ServerSideStream.Read(buffer, 0, buffer.Length);
                }
                //释放资源 
                output.Close();
                ServerSideStream.Close();
                dynamic joResult = new JObject();
                joResult.errorCode = errorCode;
                joResult.error = result;
                joResult.filePath = filepath;
                logResult = joResult.ToString();
                // Success JSON has errorCode 0, an empty error and filePath; the failure JSON
                // below has no filePath.
                return (JObject)joResult;
            }
            catch (Exception ex)
            {
                errorCode = -100;
                result = ex.Message;
                dynamic jo = new JObject();
                jo.errorCode = errorCode;
                jo.error = result;
                logResult = jo.ToString();
                return (JObject)jo;
            }
            finally
            {
                GlobalVariables.writeLog("centerServiceDownload", data, logResult);
            }
        }
        #endregion
        #region printYHCom银海打印控件

        /// <summary>
        /// Init is called before Print on a new WelriRenCom each time. output carries either the
        /// print result or an exception message, so callers cannot tell the two apart by type, and
        /// both are logged.
        /// </summary>
        public void printYHCom(string input, out string output)
        {
            output = "";
            try
            {
                WelriRenCom com = new WelriRenCom();
                com.Init();
                com.Print(input, out output);
            }
            catch (Exception ex)
            {
                output = ex.Message;
            }
            finally
            {
                GlobalVariables.writeLog("银海打印控件", input, output);
            }
        }

        #endregion
        /// <summary>
        /// Sends one center exchange to the insurance service as a one-element params array. Every
        /// failure, including parse errors, ends up as error JSON in resultStr, so a failed
        /// database save never changes what the center call returns.
        /// </summary>
        private void saveCenterTradeLogToDB(string inParam, string outParam)
        {
            dynamic joRequest = new JObject();
            string resultStr = "";
            try
            {
                // Both texts must be JSON objects. outParam comes from jsonResult.ToString() and
                // always is one, while inParam is the request body, which throws into the catch if
                // it is not.
                JObject inParamJson = new JObject(JObject.Parse(inParam));
                JObject outParamJson = new JObject(JObject.Parse(outParam));
                JArray logarray = new JArray();
                JObject log = new JObject();

                log.Add("inParam", JObject.FromObject(inParamJson));
                log.Add("outParam", JObject.FromObject(outParamJson));
                // These context values are read when the reply comes back, so the record holds
                // whatever the globals contain at that moment.
                log.Add("HospitalDr", GlobalVariables.hospitalDr);
                log.Add("InterfaceDr", GlobalVariables.interfaceDr);
                log.Add("updateUserID", GlobalVariables.operatorNO);
                log.Add("psn_no", GlobalVariables.psn_no);
                logarray.Add(log);
                // code is set as a dynamic property; params is added with Add because it holds the
                // array.
                joRequest.code = "09010021";
                joRequest.Add("params", logarray);
                // Casting the dynamic to object makes ToString a statically bound call that
                // returns the JSON text. invokeInsuService does not call saveCenterTradeLogToDB,
                // so this cannot recurse.
                resultStr = this.invokeInsuService(((object)joRequest).ToString(), "保存日志到数据库").ToString();
            }
            catch (Exception ex)
            {
                resultStr = JsonHelper.getIrisExceptionJson(-100, "保存日志异常", ex.Message).ToString();
            }
        }

        #region 调用His服务

        /// <summary>
        /// invokeHISService调用His服务
        /// </summary>
        /// <param name="data">请求数据</param>
        /// <param name="serviceDesc">服务描述信息用于记录日志</param>
        /// <returns></returns>
        public JObject invokeHISService(string data, string serviceDesc)
        {
            string sResult = "";//HTTP应答信息
            string url = "";
            JObject jsonResult = new JObject();
            try
            {
                // Same request flow as invokeIrisService, but it uses the HIS endpoint fields and
                // GlobalVariables.hisAuthorization.
                url = string.Format("{0}/{1}", GlobalVariables.hisIrisServiceIP, GlobalVariables.hisIrisServiceURL);
                //创建请求
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                var req = (HttpWebRequest)WebRequest.Create(url);
                //转JSON字符串
                byte[] postData = Encoding.GetEncoding("UTF-8").GetBytes(data);

                //配置请求信息
                req.Method = "POST";
                req.ContentLength = postData.Length;
                req.ContentType = "application/json";
                // The HIS authorization value is separate from the iris one, so the two services
                // can use different credentials.
                req.Headers.Add("Authorization", GlobalVariables.hisAuthorization);
                req.MaximumAutomaticRedirections = 1;
                req.AllowAutoRedirect = true;

                Stream outstream = req.GetRequestStream();
                outstream.Write(postData, 0, postData.Length);
                outstream.Close();
                //发送请求获取返回值
                var res = (HttpWebResponse)req.GetResponse();
                var sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8);
                sResult = sr.ReadToEnd();
                sr.Close();
                res.Close();
                jsonResult = JObject.Parse(sResult);
                return jsonResult;
            }
            catch (Exception ex)
            {
                // Errors use code -1 with the caller's serviceDesc, the same shape
                // invokeIrisService returns.
                jsonResult = JsonHelper.getIrisExceptionJson(-1, serviceDesc, ex.Message);
                sResult = JsonConvert.SerializeObject(jsonResult);
                return jsonResult;
            }
            finally
            {
                GlobalVariables.writeLog(string.Format("{0}({1})", serviceDesc, url), data, sResult);
            }
        }


        #region invokeInsuService调用iris感知服务
        /// <summary>
        /// invokeInsuService调用iris感知服务
        /// </summary>
        /// <param name="data">请求数据</param>
        /// <param name="serviceDesc">服务描述信息用于记录日志</param>
        /// <returns></returns>
        public JObject invokeInsuService(string data, string serviceDesc)
        {
            string sResult = "";//HTTP应答信息
            string url = "";
            JObject jsonResult = new JObject();
            try
            {
                // Same flow again, with the insurance endpoint fields; saveCenterTradeLogToDB
                // sends its database records through here.
                url = string.Format("{0}/{1}", GlobalVariables.insuIrisServiceIP, GlobalVariables.insuIrisServiceURL);
                //创建请求
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                var req = (HttpWebRequest)WebRequest.Create(url);
                //转JSON字符串
                byte[] postData = Encoding.GetEncoding("UTF-8").GetBytes(data);

                //配置请求信息
                req.Method = "POST";
                req.ContentLength = postData.Length;
                req.ContentType = "application/json";
                // Uses insuIrisServiceAuthorization, which is separate from the iris and HIS
                // values.
                req.Headers.Add("Authorization", GlobalVariables.insuIrisServiceAuthorization);
                req.MaximumAutomaticRedirections = 1;
                req.AllowAutoRedirect = true;

                Stream outstream = req.GetRequestStream();
                outstream.Write(postData, 0, postData.Length);
                outstream.Close();
                //发送请求获取返回值
                var res = (HttpWebResponse)req.GetResponse();
                var sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8);
                sResult = sr.ReadToEnd();
                sr.Close();
                res.Close();
                jsonResult = JObject.Parse(sResult);
                return jsonResult;
            }
            catch (Exception ex)
            {
                // When this is called from saveCenterTradeLogToDB, the error JSON only reaches
                // resultStr there and the file log below, and never the center caller.
                jsonResult = JsonHelper.getIrisExceptionJson(-1, serviceDesc, ex.Message);
                sResult = JsonConvert.SerializeObject(jsonResult);
                return jsonResult;
            }
            finally
            {
                GlobalVariables.writeLog(string.Format("{0}({1})", serviceDesc, url), data, sResult);
            }
        }
        #endregion
        #endregion
    }
}
