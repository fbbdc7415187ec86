// What the tests share: the HIS's part (build the JSON input, call InsuBusiness, answer its dialogs as the cashier
// does) and a look into what the stand-in services on 127.0.0.1:18086 now hold.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InsuBusiness.Tests
{
    /// <summary>One step the cashier takes when a form opens: which form, and what is done with it.</summary>
    public class Answer
    {
        public Func<Form, bool> Match;
        public Action<Form> Act;
    }

    public static class Host
    {
        public static readonly string Dir = Path.GetDirectoryName(typeof(SolbeRix.InsuBusiness).Assembly.Location);
        /// <summary>The stand-in services, where INSUConfigure.ini beside the DLL points the insu service.</summary>
        public static readonly string Services = new MedicalInsurance.Common.IniFile(Path.Combine(Dir, "INSUConfigure.ini")).ReadValue("INSU", "ip") + "/";

        /// <summary>Texts of the message boxes shown during the last Call (each is closed at once).</summary>
        public static readonly List<string> Messages = new List<string>();

        public static JObject Interface(int id = 1) => new JObject
        {
            ["ID"] = id, ["InterfaceID"] = id.ToString(), ["InterfaceNO"] = id == 1 ? "110100" : "120100",
            ["HospitalDr"] = 55, ["HospitalNO"] = "H11010100001", ["HospitalName"] = "测试医院",
            ["CenterURL"] = Services + "center", ["AreaCode"] = id == 1 ? "110100" : "120100", ["DLLName"] = "SolbeRix.dll"
        };

        /// <summary>The HIS's input: businessType, interfaceinfo, session[0] and, when given, params[0].</summary>
        public static JObject Input(string businessType, JObject param = null, int interfaceID = 1)
        {
            var jo = new JObject
            {
                ["businessType"] = businessType, ["interfaceinfo"] = Interface(interfaceID),
                ["session"] = new JArray(new JObject { ["userCode"] = "0001", ["userName"] = "测试操作员" })
            };
            if (param != null) jo["params"] = new JArray(param);
            return jo;
        }

        /// <summary>
        /// Calls InsuBusiness.method(input) as the HIS does, on an STA thread of its own, answering the forms that
        /// open in the given order; a message box is recorded in Messages and closed. Fails after a minute.
        /// </summary>
        public static JObject Call(string method, JObject input, params Answer[] answers)
        {
            string reply = Run(() => (string)typeof(SolbeRix.InsuBusiness).GetMethod(method).Invoke(new SolbeRix.InsuBusiness(), new object[] { input.ToString() }), answers);
            return reply.StartsWith("{") ? JObject.Parse(reply) : new JObject { ["raw"] = reply };
        }

        public static T Run<T>(Func<T> call, params Answer[] answers)
        {
            T result = default(T);
            Exception error = null;
            Messages.Clear();
            var thread = new Thread(() =>
            {
                int next = 0;
                Answer message = OnMessage();
                var seen = new HashSet<Form>();
                EventHandler idle = (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!f.Visible || seen.Contains(f)) continue;
                        if (next < answers.Length && answers[next].Match(f))
                        {
                            seen.Add(f);
                            answers[next++].Act(f);
                        }
                        else if (message.Match(f))
                        {
                            seen.Add(f);
                            message.Act(f);
                        }
                    }
                };
                Application.Idle += idle;
                try { result = call(); }
                catch (TargetInvocationException ex) { error = ex.InnerException; }
                catch (Exception ex) { error = ex; }
                finally { Application.Idle -= idle; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(60)))
            {
                thread.Abort();
                throw new TimeoutException("no answer for an open form: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name)));
            }
            if (error != null) throw new Exception(error.Message, error);
            return result;
        }

        /// <summary>Answers the first open form of type T with act.</summary>
        public static Answer On<T>(Action<T> act) where T : Form => new Answer { Match = f => f is T, Act = f => act((T)f) };

        /// <summary>Answers the first open message box: its text goes to Messages, then it is closed.</summary>
        public static Answer OnMessage() => new Answer
        {
            Match = f => f.GetType().Name == "MessageBoxForm",
            Act = f => { Messages.Add((string)Field<object>(f, "msgbox_text")); f.Close(); }
        };

        /// <summary>A private field (a control, a value) of a form.</summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null) return (T)fi.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>Clicks a button or menu item of the form, as the cashier does.</summary>
        public static void Click(Form form, string name)
        {
            object c = Field<object>(form, name);
            if (c is ToolStripItem item) item.PerformClick();
            else ((Button)c).PerformClick();
        }

        /// <summary>Puts a card into the stand-in reader (card.json beside WelriRen.dll); null takes it out.</summary>
        public static void Card(string name = "张三", string certno = "110101199001011234", string admdvs = "110100")
        {
            string path = Path.Combine(Dir, "card.json");
            if (name == null) { File.Delete(path); return; }
            File.WriteAllText(path, new JObject
            {
                ["insuplc_admdvs"] = admdvs, ["mdtrt_cert_type"] = "02", ["mdtrt_cert_no"] = certno,
                ["psn_cert_type"] = "01", ["certno"] = certno, ["psn_name"] = name, ["card_sn"] = ""
            }.ToString());
        }

        /// <summary>Rows that the stand-in platform now holds, through its own SQL code 09010059.</summary>
        public static JArray Sql(string sql)
        {
            var jo = Post("insu", new JObject { ["code"] = "09010059", ["params"] = new JArray(new JObject { ["sqlStr"] = sql }) });
            return (JArray)jo["result"]["data"];
        }

        public static JObject Post(string path, JObject body)
        {
            using (var wc = new WebClient { Encoding = Encoding.UTF8 })
            {
                wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                return JObject.Parse(wc.UploadString(Services + path, body.ToString()));
            }
        }
    }
}
