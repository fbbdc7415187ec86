/*
 * Posts a JSON string to the service address built from the global IP and path settings, adds the
 * global Authorization header, and returns the response body read as UTF-8.
 */
using MedicalInsurance.Common;
using Newtonsoft.Json;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace SolbeRix
{
    class IrisServices
    {
        public string Invoke(string data)
        {
            string url = string.Format("{0}/{1}", GlobalVariables.irisServiceIP, GlobalVariables.irisServiceURL);
            // These ServicePointManager settings apply process-wide, not just to this request:
            // certificates are accepted only when the policy check reports no errors, and TLS 1.0,
            // 1.1 and 1.2 are enabled.
            ServicePointManager.ServerCertificateValidationCallback =
                new RemoteCertificateValidationCallback((object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors) =>
                {
                    return errors == System.Net.Security.SslPolicyErrors.None;
                });

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            byte[] bytes = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(data);
            request.Method = "POST";
            request.ContentLength = bytes.Length; //指定请求内容长度
            request.ContentType = "application/json";
            request.Headers.Add("Authorization", GlobalVariables.irisServiceAuthorization);
            // At most one redirect is followed automatically.
            request.MaximumAutomaticRedirections = 1;
            request.AllowAutoRedirect = true;
            Stream stream = request.GetRequestStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();
            // There is no catch here, so a connection failure or an HTTP error status raises a
            // WebException to the caller.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);

            string str = sr.ReadToEnd();
            sr.Close();
            response.Close();
            return str;
        }


    }
}
