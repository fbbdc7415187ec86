/*
 * Tests Init. A normal sign-in must return a non-empty sign_no. Inputs with interfaceinfo or
 * session removed, or with a blank userCode, must fail with the expected code and text and add no
 * CtrSign row. The business-type check of five entry points is also tested: a businessType of X9
 * must give a plain-text reply that Host.Call wraps under raw.
 */
using Newtonsoft.Json.Linq;
using Xunit;
using static InsuBusiness.Tests.Host;

namespace InsuBusiness.Tests
{
    public class InitTests
    {
        [Fact]
        public void Init_signs_in_and_returns_the_centres_sign_no()
        {
            // A sign-in with the default interface and session must succeed.
            JObject reply = Call("Init", Input("Init"));
            Assert.Equal(0, (int)reply["errorCode"]);
            string signNo = (string)reply.SelectToken("result.output.signinoutb.sign_no");
            Assert.False(string.IsNullOrEmpty(signNo));
        }

        // Without interfaceinfo or session[0] nothing is sent; an operator the centre will not sign in is refused there.
        [Theory]
        [InlineData("interfaceinfo", -100, "GlobalVariables.Init失败提示：")]
        [InlineData("session", -100, "GlobalVariables.Init失败提示：")]
        [InlineData("userCode", -1, "签到异常提示：签到失败：操作员编号不能为空")]
        public void Init_is_refused(string missing, int code, string message)
        {
            JObject input = Input("Init");
            // The userCode is blanked rather than removed, so the session entry is still there and
            // the refusal comes from the sign-in step (-1) rather than the -100 one.
            if (missing == "userCode") input["session"][0]["userCode"] = "";
            else input.Remove(missing);
            // CtrSign is counted before the call and again after it, to show that a refused
            // sign-in left no row.
            int signs = Sql("select * from CtrSign").Count;
            JObject reply = Call("Init", input);
            Assert.Equal(code, (int)reply["errorCode"]);
            Assert.Equal(message, (string)reply["errorMessage"]);
            Assert.Equal(signs, Sql("select * from CtrSign").Count);
        }

        // An unknown businessType gets plain text (or nothing) back, not JSON.
        [Theory]
        [InlineData("GetPatientInfo", "")]
        [InlineData("Register", "传入的业务编码不对！")]
        [InlineData("FeeUpload", "传入的业务编码不对！")]
        [InlineData("Settlement", "传入的业务编码不对！")]
        [InlineData("Download", "")]
        public void An_unknown_businessType_is_answered_in_plain_text(string method, string text)
        {
            // The X9 business type is set both at the top level and in params[0]; admID and
            // insuAdmObj are filled in as well.
            JObject input = Input("X9", new JObject { ["admID"] = "1001", ["businessType"] = "X9" });
            input["insuAdmObj"] = new JObject { ["insuplc_admdvs"] = "110100" };
            // Call puts a reply that does not start with "{" under raw, so an empty reply compares
            // as "".
            Assert.Equal(text, (string)Call(method, input)["raw"]);
        }
    }
}
