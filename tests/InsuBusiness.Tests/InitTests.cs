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
            JObject reply = Call("Init", Input("Init"));
            Assert.Equal(0, (int)reply["errorCode"]);
            string signNo = (string)reply.SelectToken("result.output.signinoutb.sign_no");
            Assert.False(string.IsNullOrEmpty(signNo));
        }
    }
}
