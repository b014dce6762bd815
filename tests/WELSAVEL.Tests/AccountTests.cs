/*
 * Tests each JCAccount operation through its public API. A call returns an operation id, and the
 * test then takes the matching answer from the shared Recorder, waiting up to five seconds for it.
 * Codes for registering, resetting and fetching are read back from the text file that the account
 * service wrote under the temp folder's welsavel-tests directory. Each test uses its own account
 * names, so no test's accounts or answers can match another's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using WELSAVEL.IxroRo.Notify;
using WELSAVEL.JCAccount;
using Xunit;

namespace WELSAVEL.Tests
{
    /// <summary>JCAccount's jobs through its public API, answered by the stand-in's account service.</summary>
    public class AccountTests
    {
        /// <summary>What reached JCAccountCallback: the callback's name, operation id, success, and its value (reason, password, list or dictionary).</summary>
        class Answer
        {
            internal string name;
            internal int id;
            internal bool ok;
            internal object value;
        }

        /// <summary>
        /// Every callback is stored as an Answer under a lock on the list, and take blocks on that
        /// same lock until its answer arrives.
        /// </summary>
        class Recorder : JCAccountCallback
        {
            private readonly List<Answer> _answers = new List<Answer>();

            private void add(string name, int id, bool ok, object value)
            {
                lock (_answers)
                {
                    _answers.Add(new Answer { name = name, id = id, ok = ok, value = value });
                    // PulseAll wakes every waiting take, since several may wait on different names
                    // or ids; each one checks the list again for its own match.
                    Monitor.PulseAll(_answers);
                }
            }

            /// <summary>Waits for (and takes) the answer to the operation id.</summary>
            internal Answer take(string name, int id)
            {
                // An id of -1 fails here at once instead of after the full five-second wait for an
                // answer that cannot come.
                Assert.NotEqual(-1, id);
                DateTime end = DateTime.Now.AddSeconds(5);
                lock (_answers)
                {
                    Answer found;
                    // Monitor.Wait releases the lock until a pulse or the rest of the deadline, so
                    // the loop checks again after each new answer and stops once the five seconds
                    // are gone.
                    while ((found = _answers.Find(a => a.name == name && a.id == id)) == null && DateTime.Now < end)
                    {
                        Monitor.Wait(_answers, end - DateTime.Now);
                    }
                    Assert.True(found != null, "no " + name + " for " + id);
                    // Removing the answer means a second take for the same name and id needs a new
                    // callback; answers to other ids stay queued.
                    _answers.Remove(found);
                    return found;
                }
            }

            public void onQueryUserStatusResult(int id, bool ok, List<JCAccountItem> list) { add("status", id, ok, list); }
            public void OnQueryAccount(int id, bool ok, JCAccountReason reason) { add("query", id, ok, reason); }
            public void OnRequestAuthCode(int id, bool ok, JCAccountReason reason) { add("code", id, ok, reason); }
            public void OnRegister(int id, bool ok, JCAccountReason reason) { add("register", id, ok, reason); }
            public void OnResetPassword(int id, bool ok, JCAccountReason reason) { add("reset", id, ok, reason); }
            public void OnChangePassword(int id, bool ok, JCAccountReason reason) { add("change", id, ok, reason); }
            /// <summary>
            /// On success the value is the password, otherwise the reason, so assertAnswer can
            /// compare against "third" or a JCAccountReason with one call.
            /// </summary>
            public void OnFetchPassword(int id, bool ok, string password, JCAccountReason reason) { add("fetch", id, ok, ok ? (object)password : reason); }
            public void OnSetUserPropertiesResult(int id, bool ok) { add("set", id, ok, null); }
            public void OnGetUserPropertiesResult(int id, bool ok, Dictionary<string, string> properties) { add("get", id, ok, properties); }
        }

        /// <summary>
        /// Static, so one recorder lives across the separate test-class instances that xUnit
        /// creates for each test; answers no test takes stay in it.
        /// </summary>
        private static readonly Recorder _recorder = new Recorder();
        private readonly JCAccount.JCAccount _account;

        public AccountTests()
        {
            Engine.start();
            _account = JCAccount.JCAccount.create(_recorder);
            _account.addCallback(_recorder);
        }

        /// <summary>
        /// Takes the answer to id and requires both its success flag and its value to equal the
        /// expected ones; a null expected value needs a null value.
        /// </summary>
        private void assertAnswer(string name, int id, bool ok, object value)
        {
            Answer answer = _recorder.take(name, id);
            Assert.Equal(ok, answer.ok);
            Assert.Equal(value, answer.value);
        }

        /// <summary>Requests a code and reads it from the message the stand-in "sent".</summary>
        private string authCode(JCRequestAuthCodeType type, string account)
        {
            assertAnswer("code", _account.RequestAuthCode(type, JCAccountType.UserName, account, null, null), true, JCAccountReason.None);
            // Assert.Single needs exactly one such file, so a second code request for the same
            // account, as in passwordsAreResetChangedAndFetched, must rewrite that file rather
            // than add another.
            string[] sent = Directory.GetFiles(Path.Combine(Path.GetTempPath(), "welsavel-tests"), "authcode-" + account + ".txt", SearchOption.AllDirectories);
            // The code is the first run of six digits in the file; text containing "code 123456"
            // gives "123456".
            return Regex.Match(File.ReadAllText(Assert.Single(sent)), "[0-9]{6}").Value;
        }

        [Fact]
        public void queryUserStatusTellsOnlineOfflineAndNotFound()
        {
            Engine.login("account-status-offline");
            Engine.login("account-status-online");
            int id = _account.queryUserStatus(new List<string> { "account-status-online", "account-status-offline", "account-status-nobody" });
            List<JCAccountItem> items = (List<JCAccountItem>)_recorder.take("status", id).value;
            // Items come back in the order the ids were asked, and an id never logged in is
            // reported as NotFound rather than left out.
            Assert.Equal(new[] { "account-status-online", "account-status-offline", "account-status-nobody" }, items.ConvertAll(i => i.userId).ToArray());
            Assert.Equal(new[] { JCAccountUserStatus.JCAccountUserStatusOnline, JCAccountUserStatus.JCAccountUserStatusOffline, JCAccountUserStatus.JCAccountUserStatusNotFound },
                items.ConvertAll(i => i.status).ToArray());
        }

        [Fact]
        public void queryAccountTellsWhetherItExists()
        {
            Engine.login("account-query");
            // Both queries succeed; whether the account exists is carried only in the reason.
            assertAnswer("query", _account.QueryAccount("account-query", JCAccountType.UserName), true, JCAccountReason.AccountExist);
            assertAnswer("query", _account.QueryAccount("account-query-nobody", JCAccountType.UserName), true, JCAccountReason.AccountNotExist);
        }

        [Fact]
        public void registerWithTheSentCodeCreatesAnAccountThatLogsIn()
        {
            string code = authCode(JCRequestAuthCodeType.CreateAccount, "account-register");
            assertAnswer("register", _account.RegisterAccount(JCAccountType.UserName, code, "account-register", "pw"), true, JCAccountReason.None);
            Assert.Equal(JCCliNotifyType.LoginOk, ClientTests.login(ClientTests.param("account-register", "pw", false)).type);
        }

        [Fact]
        public void registerFailsWithAWrongCodeOrAnExistingAccountAfterALogin()
        {
            // a login of an existing account keeps MtcEngine's automatic creation armed
            Engine.login("account-register-existing");
            Engine.login("account-register-existing");
            string code = authCode(JCRequestAuthCodeType.CreateAccount, "account-register-wrong");
            // Appending "0" makes a seven-digit code, which can never equal the six-digit one that
            // was sent.
            assertAnswer("register", _account.RegisterAccount(JCAccountType.UserName, code + "0", "account-register-wrong", "pw"), false, JCAccountReason.AuthCodeError);
            // No code was requested for this account, yet the reason is AccountExist rather than
            // AuthCodeError.
            assertAnswer("register", _account.RegisterAccount(JCAccountType.UserName, "123456", "account-register-existing", "pw"), false, JCAccountReason.AccountExist);
            // A code cannot even be requested to create an account that already exists.
            assertAnswer("code", _account.RequestAuthCode(JCRequestAuthCodeType.CreateAccount, JCAccountType.UserName, "account-register-existing", null, null),
                false, JCAccountReason.AccountExist);

            code = authCode(JCRequestAuthCodeType.CreateAccount, "account-register-other");
            assertAnswer("register", _account.RegisterAccount(JCAccountType.UserName, code, "account-register-other", "other"), true, JCAccountReason.None);
            Assert.Null(ClientTests.cli(300));
        }

        [Fact]
        public void passwordsAreResetChangedAndFetched()
        {
            Engine.login("account-password", "first");
            string code = authCode(JCRequestAuthCodeType.ResetPassword, "account-password");
            assertAnswer("reset", _account.ResetPassword(JCAccountType.UserName, code, "account-password", "second"), true, JCAccountReason.None);
            // ChangePassword names no account, so it acts on the account last logged in here, and
            // it must be given the password that the reset just set.
            assertAnswer("change", _account.ChangePassword("second", "third"), true, JCAccountReason.None);
            code = authCode(JCRequestAuthCodeType.FetchPassword, "account-password");
            // Fetching gives "third", which shows that both the reset and the change were stored.
            assertAnswer("fetch", _account.FetchPassword(JCAccountType.UserName, code, "account-password"), true, "third");
        }

        [Fact]
        public void passwordRequestsFailWithTheirReasons()
        {
            Engine.login("account-password-errors", "first");
            // The old password does not match, so the change fails with that reason.
            assertAnswer("change", _account.ChangePassword("wrong", "second"), false, JCAccountReason.PassowrdError);
            // No code was ever requested for this account, so any code is an AuthCodeError.
            assertAnswer("reset", _account.ResetPassword(JCAccountType.UserName, "123456", "account-password-errors", "second"), false, JCAccountReason.AuthCodeError);
            assertAnswer("fetch", _account.FetchPassword(JCAccountType.UserName, "123456", "account-password-nobody"), false, JCAccountReason.AccountNotExist);
            assertAnswer("code", _account.RequestAuthCode(JCRequestAuthCodeType.ResetPassword, JCAccountType.UserName, "account-password-nobody", null, null),
                false, JCAccountReason.AccountNotExist);
        }

        [Fact]
        public void userPropertiesAreStoredAndReadBack()
        {
            Engine.login("account-properties");
            assertAnswer("set", _account.SetUserProperties(new Dictionary<string, string> { { "nick", "Ann" }, { "city", "Oslo" } }), true, null);
            Answer got = _recorder.take("get", _account.GetUserProperties(new List<string> { "nick", "city", "unset" }));
            Assert.True(got.ok);
            // The asked key "unset" has no value and is left out of the returned dictionary rather
            // than mapped to null or an empty string.
            Assert.Equal(new Dictionary<string, string> { { "nick", "Ann" }, { "city", "Oslo" } }, got.value);
        }
    }
}
