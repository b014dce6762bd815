using Juphoon.Mtc;
using WELSAVEL.IxroRo.Notify;
using Xunit;

namespace WELSAVEL.Tests
{
    public class StartTests
    {
        [Fact]
        public void initializeHandsVendorEventsToSubscribers()
        {
            Engine.start().dealNotify(MtcCli.MtcCliServerLogoutedNotification, 0, "{}");
            JCNotify notify = Engine.waitFor(n => n.notifyType == JCNotifyType.Cli);
            Assert.Equal(JCCliNotifyType.Logouted, notify.cliNotify.type);
        }
    }
}
