/*
 * Builds and reads the JObject envelopes passed to and from an Iris service and a center
 * interface. The request builders wrap a code and its parameters into an object with a "code"
 * string, a "params" array and, in one overload, a "session" array. If building fails, they return
 * an error envelope from getIrisExceptionJson instead of throwing. The reply parsers read an error
 * code ("errorCode" or "infcode") and hand back its message through an out parameter, returning -1
 * when the reply cannot be read. parseCenterReturnJson relies on getJsonValue for its path
 * lookups, and Compress strips whitespace outside quoted strings from raw JSON text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text;

namespace MedicalInsurance.Helper
{
    class JsonHelper
    {
        #region 接口json
        /// <summary>
        /// 获取服务参数json
        /// </summary>
        /// <returns>服务json</returns>
        public static JObject getIrisServiceInparamBaseJson(string code, JObject joParam)
        {
            try
            {
                dynamic msgjason = new JObject();
                msgjason.code = code;

                JArray jaParams = new JArray();
                // The single parameter object becomes the only element, so "params" is always an
                // array, e.g. {"code":"X","params":[{...}]}.
                jaParams.Add(joParam);

                msgjason.Add("params", JArray.FromObject(jaParams));

                return msgjason;
            }
            #region  catch
            catch (Exception ex)
            {
                // The caller then gets {"errorCode":-1,"errorMessage":...} with no code or params
                // member, so the result must be checked for errorCode before it is sent.
                return getIrisExceptionJson(-1, "getIrisServiceInparamBaseJson:", ex.Message);
            }
            #endregion
        }
        /// <summary>
        /// 获取服务参数json
        /// </summary>
        /// <returns>服务json</returns>
        public static JObject getIrisServiceInparamBaseJson(string code, JArray jaParams)
        {
            try
            {
                dynamic msgjason = new JObject();
                msgjason.code = code;

                msgjason.Add("params", JArray.FromObject(jaParams));

                return msgjason;
            }
            #region  catch
            catch (Exception ex)
            {
                return getIrisExceptionJson(-1, "getIrisServiceInparamBaseJson:", ex.Message);
            }
            #endregion
        }
        /// <summary>
        /// 获取服务参数json
        /// </summary>
        /// <returns>服务json</returns>
        public static JObject getIrisServiceInparamBaseJson(string code, JObject joParam, JArray jaSession)
        {
            try
            {
                dynamic msgjason = new JObject();
                msgjason.code = code;

                JArray jaParams = new JArray();
                jaParams.Add(joParam);

                msgjason.Add("params", JArray.FromObject(jaParams));
                // The session array is added after params as a sibling member, giving
                // {"code":...,"params":[...],"session":[...]}.
                msgjason.Add("session", JArray.FromObject(jaSession));

                return msgjason;
            }
            #region  catch
            catch (Exception ex)
            {
                return getIrisExceptionJson(-1, "getIrisServiceInparamBaseJson:", ex.Message);
            }
            #endregion
        }
        /// <summary>
        /// 获取IrisInparam的Json
        /// </summary>
        /// <param name="errorCode">错误编码</param>
        /// <param name="eventName">事件名</param>
        /// <param name="errorMessage">错误信息</param>
        /// <returns>json</returns>
        public static JObject getIrisExceptionJson(int errorCode, string eventName, string errorMessage)
        {
            dynamic msgjason = new JObject();
            msgjason.errorCode = errorCode;
            // The event name, the label "提示：" and the message are joined with no separator, e.g.
            // "X:" and "boom" give "X:提示：boom".
            msgjason.errorMessage = eventName + "提示：" + errorMessage;
            return msgjason;
        }
        /// <summary>
        /// 解析返回的Json
        /// </summary>
        /// <param name="json"></param>
        /// <param name="errorMsg"></param>
        /// <returns>返回值：0表示成功</returns>
        public static int parseBusinessJson(JObject json, out string errorMsg)
        {
            try
            {
                errorMsg = "";
                // A missing errorCode makes the indexer return null and ToString throw, and a
                // non-numeric one makes int.Parse throw; both end in the catch and return -1.
                if (int.Parse(json["errorCode"].ToString()) != 0)
                {
                    // If the code is nonzero but errorMessage is absent, the exception path
                    // returns -1, and the real code is lost.
                    errorMsg = json["errorMessage"].ToString();
                }

                // The code is parsed a second time and returned as is, so 0 means success and
                // errorMsg stays empty.
                return int.Parse(json["errorCode"].ToString());
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return -1;
            }

        }
        /// <summary>
        /// 解析返回的Json
        /// </summary>
        /// <param name="json"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static int parseCenterReturnJson(JObject json, out string errorMsg)
        {
            try
            {
                errorMsg = "";
                // getJsonValue returns "" for a missing infcode, and int.Parse("") throws, so a
                // reply without infcode yields -1 with the parse exception's message.
                if (int.Parse(getJsonValue(json, "infcode")) != 0)
                {
                    // err_msg is read with the indexer rather than getJsonValue, so a failed reply
                    // lacking err_msg also falls into the catch and returns -1.
                    errorMsg = json["err_msg"].ToString();
                }
                return int.Parse(getJsonValue(json, "infcode"));
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// 获取返回json值
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        /// <param name="joResult"></param>
        /// <returns></returns>
        public static JObject getIrisReturnJson(int errorCode, string errorMessage, JObject joResult)
        {
            try
            {
                dynamic msgjason = new JObject();
                msgjason.errorCode = errorCode;
                msgjason.errorMessage = errorMessage;
                // The result object is nested under "result" beside the code and message, so
                // callers read the payload from that member.
                msgjason.Add("result", joResult);
                return msgjason;
            }
            #region  catch
            catch (Exception ex)
            {
                // This catch reuses the request builders' event label, so the message does not
                // name this method.
                return getIrisExceptionJson(-1, "getIrisServiceInparamBaseJson:", ex.Message);
            }
             #endregion
        }
        /// <summary>
        /// JSON取值
        /// </summary>
        /// <param name="jo"></param>
        /// <param name="jsonPath"></param>
        /// <returns></returns>
        public static string getJsonValue(JObject jo, string jsonPath)
        {
            // The path is taken relative to the root, e.g. "output.baseinfo" selects the baseinfo
            // member inside output; a scalar token's ToString gives the bare value, an object
            // gives its JSON text.
            var i = jo.SelectToken("$." + jsonPath);
            if (i != null)
            {
                return i.ToString();
            }
            else
            {
                // A missing path is logged and mapped to an empty string, never null, so callers
                // must treat "" as absent.
                Common.GlobalVariables.writeLog(jsonPath + "属性值为空");
                return "";
            }
        }
        /// <summary>
        /// 删除JSON中的空白符
        /// </summary>
        /// <param name="json">Json字符串</param>
        /// <returns>已删除空白符的JSON字符串</returns>
        public static string Compress(string json)
        {
            var builder = new StringBuilder();
            using (var input = new System.IO.StringReader(json))
            {
                // -1 stands for "no previous character", so a quote at the very start always
                // toggles the state.
                int curChar = -1;
                int lastChar = -1;
                bool inQuotes = false;
                // StringReader.Read returns -1 at end of input, which ends the loop; empty input
                // gives an empty result.
                while ((curChar = input.Read()) > -1)
                {
                    // A double quote toggles the in-quotes state only when the character before it
                    // is not a backslash that escapes it, so an escaped quote inside a string value
                    // does not end the string.
                    if ((ushort)lastChar != 0x5C && (ushort)curChar == 0x22)
                    {
                        if (!inQuotes)
                        {
                            inQuotes = true;
                        }
                        else
                        {
                            inQuotes = false;
                        }
                    }
                    // Quote characters are not whitespace and are always kept, so tracing { "a b"
                    // : 1 } gives {"a b":1}, keeping the space inside the string only.
                    if (!(char.IsWhiteSpace((char)curChar)) || inQuotes)
                    {
                        builder.Append((char)curChar);
                    }
                    // Only the immediately preceding character is remembered; it is the single
                    // lookbehind used for the escape test. A backslash escaped by the one before it
                    // escapes nothing, so it is not remembered.
                    lastChar = ((ushort)lastChar == 0x5C && (ushort)curChar == 0x5C) ? -1 : curChar;
                }
            }
            return builder.ToString();
        }
        #endregion

    }
}
