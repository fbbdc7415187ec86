// Stand-in for the card-reader/print device control (COM ProgID WelriRen.CHS.InterfaceSCS).
// The "inserted card" is card.json beside this DLL; print writes the document it is given to print.json beside it.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;

namespace WelriRen.CHS
{
    /// <summary>
    /// A COM-visible card and print device: init always reports success, and every call ignores
    /// infno and answers with card.json from the assembly's folder plus a new card_token, or with
    /// code -1 when that file is absent. Print saves its input as print.json.
    /// </summary>
    [ComVisible(true)]
    [ProgId("WelriRen.CHS.InterfaceSCS")]
    public class InterfaceSCS
    {
        private static readonly string dir = Path.GetDirectoryName(typeof(InterfaceSCS).Assembly.Location);

        public void yh_CHS_init(ref int code, ref string message)
        {
            code = 1;
            message = "初始化成功";
        }

        public void yh_CHS_call(string infno, string input, ref string output)
        {
            string cardFile = Path.Combine(dir, "card.json");
            JObject joOut = new JObject();
            if (!File.Exists(cardFile))
            {
                joOut.Add("code", -1);
                joOut.Add("message", "读卡失败：未检测到卡片");
            }
            else
            {
                JObject data = JObject.Parse(File.ReadAllText(cardFile));
                data["card_token"] = Guid.NewGuid().ToString("N");
                joOut.Add("code", 1);
                joOut.Add("message", "读卡成功");
                joOut.Add("data", data);
            }
            output = joOut.ToString();
        }

        public void yh_CHS_print(string input, ref string output)
        {
            File.WriteAllText(Path.Combine(dir, "print.json"), input);
            output = new JObject { { "code", "1" }, { "message", "打印成功" } }.ToString();
        }

        public void yh_CHS_destroy()
        {
        }
    }
}
