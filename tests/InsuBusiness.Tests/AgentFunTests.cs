/*
 * Drives the AgentFun entry point once per business type. Known types reply errorCode 0 with an
 * empty errorMessage and leave exactly the type's name in Messages. "Exception" instead opens the
 * HandleException form, which the test closes with its btClose button, and leaves Messages empty.
 */
using MedicalInsurance.Forms;
using Newtonsoft.Json.Linq;
using Xunit;
using static InsuBusiness.Tests.Host;

namespace InsuBusiness.Tests
{
    public class AgentFunTests
    {
        [Theory]
        [InlineData("BasicData")]
        [InlineData("Log")]
        [InlineData("RecordUpload")]
        [InlineData("HospitalRegister")]
        public void AgentFun_shows_the_business_type_and_returns_success(string businessType)
        {
            JObject reply = Call("AgentFun", Input(businessType));
            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("", (string)reply["errorMessage"]);
            Assert.Equal(new[] { businessType }, Messages);
        }

        [Fact]
        public void AgentFun_Exception_opens_the_exception_screen_and_returns_success_when_closed()
        {
            bool opened = false;
            JObject reply = Call("AgentFun", Input("Exception"), On<HandleException>(f => { opened = true; Click(f, "btClose"); }));
            Assert.True(opened);
            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Empty(Messages);
        }

        [Fact]
        public void AgentFun_unknown_business_type_returns_code_0_with_the_message_as_text()
        {
            JObject reply = Call("AgentFun", Input("NoSuchBusiness"));
            // An unknown type is not told apart by errorCode, which is still 0; only the
            // errorMessage text differs from a success.
            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("传入的业务编码不对！", (string)reply["errorMessage"]);
        }
    }
}
