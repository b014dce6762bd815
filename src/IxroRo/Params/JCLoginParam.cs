/*
 * Holds login settings, and setMtcDbConfig writes them into the engine's user, client, profile and
 * conference settings. All fields must be filled before that call, since it reads each of them.
 */
using System;
using Juphoon.Mtc;
using Juphoon.Zmf;

namespace WELSAVEL.IxroRo.Params
{
	internal class JCLoginParam
	{
		public string accountType;
		public string account;
		public string password;
		public string server;
		public string appkey;
		public int timeout;
		public bool autoCreate;
		public bool autoLogin;
		public string deviceId;
		public string proxy;
		public bool confUserUid;

		public JCLoginParam ()
		{
			// Defaults: the username account type, a timeout of 60 and automatic account creation.
			accountType = MtcUser.MTC_USER_ID_USERNAME;
			timeout = 60;
			autoCreate = true;
		}

		public void setMtcDbConfig()
		{
			MtcUeDb.Mtc_UeDbSetAppKey(appkey);
			MtcUeDb.Mtc_UeDbSetNetwork(server);
			MtcUeDb.Mtc_UeDbSetIdTypeX(accountType);

			// The account type selects which identity setter receives account; any unlisted type
			// falls through to the UDID setter.
			if (accountType.Equals (MtcUser.MTC_USER_ID_USERNAME)) {
				MtcUeDb.Mtc_UeDbSetUserName(account);
			} else if (accountType.Equals (MtcUser.MTC_USER_ID_EMAIL)) {
				MtcUeDb.Mtc_UeDbSetEmail(account);
			} else if (accountType.Equals (MtcUser.MTC_USER_ID_PHONE)) {
				MtcUeDb.Mtc_UeDbSetPhone(account);
			} else if (accountType.Equals (MtcUser.MTC_USER_ID_UID)) {
				MtcUeDb.Mtc_UeDbSetUid(account);
			} else if (accountType.Equals (MtcUser.MTC_USER_ID_FACEBOOK)) {
				MtcUeDb.Mtc_UeDbSetFacebook(account);
			} else if (accountType.Equals (MtcUser.MTC_USER_ID_TWITTER)) {
				MtcUeDb.Mtc_UeDbSetTwitter(account);
			} else if (accountType.Equals (MtcUser.MTC_USER_ID_SNAPCHAT)) {
				MtcUeDb.Mtc_UeDbSetSnapchat(account);
			} else if (accountType.Equals (MtcUser.MTC_USER_ID_INSTAGRAM)) {
				MtcUeDb.Mtc_UeDbSetInstagram(account);
			} else if (accountType.Equals (MtcUser.MTC_USER_ID_WEIBO)) {
				MtcUeDb.Mtc_UeDbSetWeibo(account);
			} else if (accountType.Equals (MtcUser.MTC_USER_ID_WECHAT)) {
				MtcUeDb.Mtc_UeDbSetWechat(account);
			} else if (accountType.Equals (MtcUser.MTC_USER_ID_QQ)) {
				MtcUeDb.Mtc_UeDbSetQq(account);
			} else {
				MtcUeDb.Mtc_UeDbSetUdid(account);
			}

			// A password is stored only when autoLogin is false.
			if (!autoLogin) {
				MtcUeDb.Mtc_UeDbSetPassword(password);
			}

			// A null deviceId skips this step, but an empty string is still applied.
			if (deviceId != null) {
				MtcCli.Mtc_CliApplyDevId (deviceId);
			}

			// Force login is set before the apply and the provision save; the proxy, work mode and
			// conference uid setting are written after them.
			MtcCliDb.Mtc_CliDbSetForceLogin(Mtc.ZTRUE);
			MtcCliDb.Mtc_CliDbApplyAll ();
			MtcProf.Mtc_ProfSaveProvision ();

			MtcCliDb.Mtc_CliDbSetHttpProxy (proxy);
			MtcCliDb.Mtc_CliDbSetAlwaysWorkMode (Mtc.ZTRUE);
			// The bool is mapped to the engine's ZTRUE and ZFALSE flags.
			MtcConfDb.Mtc_ConfDbSetUseUid (confUserUid ? Mtc.ZTRUE : Mtc.ZFALSE);
		}
	}
}
