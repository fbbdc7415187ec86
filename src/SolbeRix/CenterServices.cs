/*
 * Sends JSON bodies by HTTP POST to a given URL, either returning the response text or streaming
 * the response body into a file under the working directory's Download folder. Both methods turn
 * failures into JSON strings instead of throwing. Post uses infcode -1 with err_msg. Download uses
 * errorCode -100 with error, and on success reports errorCode 0, an empty error and the saved
 * filePath. Neither method keeps state between calls.
 */
using MedicalInsurance.Common;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace SolbeRix
{
   internal class CenterServices
    {
        /// <summary>
        /// Returns the raw response text, or a JSON error string when the request stream cannot be
        /// opened or the request fails without any HTTP response.
        /// </summary>
        public string Post(string Url, string jsonParas)
        {
            GlobalVariables.writeLog("CenterServices.URL:" + Url);
            GlobalVariables.writeLog(Url);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            GlobalVariables.writeLog("111");
            request.Method = "POST";
            request.ContentType = "application/json";
            byte[] payload = System.Text.Encoding.UTF8.GetBytes(jsonParas);
            // ContentLength is the UTF-8 byte count, which differs from jsonParas.Length whenever
            // the text holds non-ASCII characters; for example, two Chinese characters are 6
            // bytes.
            request.ContentLength = payload.Length;
            Stream writer;
            try
            {
                writer = request.GetRequestStream();//创建写入Post请求的流对象
            }
            catch (Exception)
            {
                writer = null;
                GlobalVariables.writeLog("连接服务器失败!");
                return new JObject { { "infcode", -1 }, { "err_msg", "连接服务器失败!" } }.ToString();
            }
            writer.Write(payload, 0, payload.Length);
            writer.Close();
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                // A WebException that still carries an HTTP response, such as a 4xx or 5xx status,
                // falls through, so that error body is read and returned like a normal reply; only
                // failures with no response at all become the infcode -1 JSON.
                response = ex.Response as HttpWebResponse;
                if (response == null) return new JObject { { "infcode", -1 }, { "err_msg", ex.Message } }.ToString();
            }
            Stream s = response.GetResponseStream();
            StreamReader sRead = new StreamReader(s);
            string postContent = sRead.ReadToEnd();
            sRead.Close();
            return postContent;
        }

        /// <summary>
        /// Reads the target file name from input.fsDownloadIn.filename in strParams, and sends the
        /// same strParams text unchanged as the POST body.
        /// </summary>
        public string Download(string url, string strParams)
        {
            string err = String.Empty;
            int errCode = 0;
            FileStream orgin = null;
            try
            {
                GlobalVariables.writeLog("CenterServices.Download入参:" + strParams);
                JObject JsonInfo = JObject.Parse(strParams);
                string file = (string)JsonInfo["input"]["fsDownloadIn"]["filename"];
                string filePath = System.Environment.CurrentDirectory + "\\Download\\" + file;//文件存储路径
                string downloadRoot = Path.GetFullPath(System.Environment.CurrentDirectory + "\\Download\\");
                // Rejects names that resolve outside the Download folder; for example "..\x.txt"
                // resolves to the working directory itself, and the ArgumentException becomes the
                // errorCode -100 reply in the outer catch.
                if (!Path.GetFullPath(filePath).StartsWith(downloadRoot, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException("文件名无效:" + file);
                }
                if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Download"))
                {
                    System.IO.DirectoryInfo TempDir = System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Download");
                }
                if (System.IO.File.Exists(filePath))
                {
                    // Deleting first means the Append mode below starts from an empty file instead
                    // of adding to an earlier download with the same name.
                    System.IO.File.Delete(filePath);
                }
                orgin = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json";
                byte[] payload = System.Text.Encoding.UTF8.GetBytes(strParams);
                request.ContentLength = payload.Length;
                Stream writer;
                try
                {
                    writer = request.GetRequestStream();//创建写入Post请求的流对象
                }
                catch (Exception)
                {
                    writer = null;
                    errCode = -100;
                    err = "连接服务器失败!";
                    throw new Exception(err);
                }
                writer.Write(payload, 0, payload.Length);
                writer.Close();
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                Stream s = response.GetResponseStream();
                byte[] data = new byte[1024];
                // Copies the body in 1024-byte chunks until Read returns 0 at the end of the
                // stream.
                int totalLength = 0, length = s.Read(data, 0, data.Length);
                while (length > 0)
                {
                    totalLength += length;
                    orgin.Write(data, 0, length);
                    length = s.Read(data, 0, data.Length);
                }
                orgin.Close();
                s.Close();
                dynamic Json = new JObject();
                Json.errorCode = errCode;
                Json.error = err;
                Json.filePath = filePath;
                GlobalVariables.writeLog("CenterServices.Download出参:" + Json.ToString());
                return Json.ToString();
            }
            catch(Exception ex)
            {
                // Closing here releases the partly written file when a later step fails; the reply
                // omits filePath in this case.
                if (orgin != null) orgin.Close();
                errCode = -100;
                err = ex.Message;
                dynamic Json = new JObject();
                Json.errorCode = errCode;
                Json.error = err;
                GlobalVariables.writeLog("CenterServices.Download出参:" + Json.ToString());
                return Json.ToString();
            }
           
        }
    }
}
