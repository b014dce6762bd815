using WELSAVEL.IxroRo.Notify;
using Xunit;

namespace WELSAVEL.Tests
{
    public class ClientTests
    {
        [Fact]
        public void loginCreatesAnUnknownUserAndLogsIn()
        {
            Engine.login("client-new-user");
            Assert.Equal("client-new-user", Juphoon.Mtc.MtcUser.Mtc_UserGetId(Juphoon.Mtc.MtcUe.Mtc_UeGetUri()));
        }
    }
}
