/*
 * Drives login, logout, device id, vendor events and network changes through MtcEngine with the
 * params JCClient builds, and checks the Cli notifications its onNotify reads. Every request goes
 * through the shared engine that Engine.start sets up once. cli() then takes the next Cli
 * notification from the recorded queue, so each check relies on only one Cli answer being
 * outstanding.
 */
using Juphoon.Mtc;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.IxroRo.Params;
using WELSAVEL.MtcSdk;
using Xunit;

namespace WELSAVEL.Tests
{
    /// <summary>JCClient's jobs through the layer it drives: MtcEngine with the params JCClient builds and the JCNotify its onNotify reads.</summary>
    public class ClientTests
    {
        /// <summary>The param JCClient.login builds (autoCreate on); JCClient.Login sets accountType, autoCreate false and autoLogin.</summary>
        internal static JCLoginParam param(string account, string password, bool autoCreate = true)
        {
            // The server string is passed exactly as shown; the tests only depend on the service
            // accepting this same value for every login.
            JCLoginParam param = new JCLoginParam();
            param.account = account;
            param.password = password;
            param.server = "http:localhost:8080";
            param.appkey = "test-appkey";
            param.autoCreate = autoCreate;
            return param;
        }

        /// <summary>Logs in with the param and returns the Cli answer that JCClient.onNotify turns into onLogin.</summary>
        internal static JCCliNotify login(JCLoginParam param)
        {
            // Asserts only that the request was accepted; whether login worked is read from the
            // Cli notification that follows.
            Assert.True(Engine.start().login(param).succ);
            return cli();
        }

        internal static JCCliNotify cli(int timeoutMs = 5000)
        {
            // Takes the first recorded Cli notification of any type and removes it from the queue.
            // It returns null rather than failing when none arrives in time.
            JCNotify notify = Engine.waitFor(n => n.notifyType == JCNotifyType.Cli, timeoutMs);
            return notify == null ? null : notify.cliNotify;
        }

        [Fact]
        public void loginCreatesAnUnknownUserAndChecksThePasswordAfterwards()
        {
            // Engine.login creates the account with password "right". A second login with "wrong"
            // must then fail with an auth error rather than create or overwrite it.
            Engine.login("client-new-user", "right");

            JCCliNotify fail = login(param("client-new-user", "wrong"));
            Assert.Equal(JCCliNotifyType.LoginFail, fail.type);
            Assert.Equal(MtcCli.MTC_CLI_REG_ERR_AUTH_FAILED, fail.loginFail.statusCode);
        }

        [Fact]
        public void loginStyleParamDoesNotCreateAnUnknownUser()
        {
            // With autoCreate off and a username account type, an unknown account is refused as an
            // invalid user instead of being created.
            JCLoginParam login = param("client-login-unknown", "secret", false);
            login.accountType = MtcUser.MTC_USER_ID_USERNAME;
            JCCliNotify fail = ClientTests.login(login);
            Assert.Equal(JCCliNotifyType.LoginFail, fail.type);
            Assert.Equal(MtcCli.MTC_CLI_REG_ERR_INVALID_USER, fail.loginFail.statusCode);
        }

        [Fact]
        public void logoutAnswersDidLogoutAndAFailedLogoutIsForced()
        {
            Engine.login("client-logout");
            Assert.True(Engine.start().logout(new JCLogoutParam()).succ);
            JCCliNotify done = cli();
            Assert.Equal(JCCliNotifyType.DidLogout, done.type);
            Assert.Equal(MtcCli.MTC_CLI_ERR_NO, done.didLogout.statusCode);

            // nobody is logged in now: the vendor's logout fails and MtcEngine forces it
            Assert.True(Engine.start().logout(new JCLogoutParam()).succ);
            JCCliNotify forced = cli();
            Assert.Equal(JCCliNotifyType.DidLogout, forced.type);
            Assert.Equal(MtcCli.MTC_CLI_ERR_NO, forced.didLogout.statusCode);
        }

        [Fact]
        public void loginSettingsReachTheService()
        {
            JCLoginParam noKey = param("client-settings", "secret");
            // A null appkey fails with the app-key error code instead of reaching account checks.
            noKey.appkey = null;
            Assert.Equal(MtcCli.MTC_CLI_REG_ERR_APP_KEY, login(noKey).loginFail.statusCode);

            JCLoginParam withDevice = param("client-settings", "secret");
            withDevice.deviceId = "client-settings-device";
            Assert.Equal(JCCliNotifyType.LoginOk, login(withDevice).type);
            // The device id given at login is what the engine reports back afterwards.
            Assert.Equal("client-settings-device", Engine.start().getDeviceId());
        }

        [Fact]
        public void otherVendorEventsKeepTheirNameJsonAndCookie()
        {
            // A vendor event name the engine does not map becomes an Other notification that keeps
            // the name, the JSON and the cookie as given.
            Engine.start().dealNotify("MtcSomethingElseNotification", 7, "{\"k\":1}");
            JCNotify other = Engine.waitFor(n => n.notifyType == JCNotifyType.Other);
            Assert.Equal("MtcSomethingElseNotification", other.name);
            Assert.Equal("{\"k\":1}", other.json);
            Assert.Equal(7, other.cookie);
        }

        [Fact]
        public void networkLossWhileLoggedInReconnects()
        {
            Engine.login("client-net");
            JCNetParam change = new JCNetParam();
            change.type = JCNetParamType.JCNetParamTypeChange;
            // Losing the network while logged in reports Reconnecting; setting the net type back
            // to unknown then reports ReconnectOk.
            change.newNetType = MtcCli.MTC_ANET_UNAVAILABLE;
            Engine.start().netChange(change);
            Assert.Equal(JCCliNotifyType.Reconnecting, cli().type);

            change.newNetType = MtcCli.MTC_ANET_UNKNOWN;
            Engine.start().netChange(change);
            Assert.Equal(JCCliNotifyType.ReconnectOk, cli().type);
        }
    }
}
