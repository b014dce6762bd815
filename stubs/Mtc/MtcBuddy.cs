// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcBuddy, written from the callers in src/.
// It holds only the members that src/ calls: the users' status, computed from the account store
// (online = the logged-in account, offline = another known account, not found = unknown).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Juphoon.Mtc
{
    public static partial class MtcBuddy
    {
        public static readonly string MtcBuddyQueryUsersStatusDidFailNotification = "MtcBuddyQueryUsersStatusDidFailNotification";
        public static readonly string MtcBuddyQueryUsersStatusOkNotification = "MtcBuddyQueryUsersStatusOkNotification";

        /// <summary>Answers [{UserUri, Status}] for the JSON array of uris; only a logged-in user may ask.</summary>
        public static int Mtc_BuddyQueryUsersStatus(uint cookie, string userUris, string p3)
        {
            MtcUe.Account self = MtcUe.logined;
            if (self == null)
            {
                Mtc.notify(MtcBuddyQueryUsersStatusDidFailNotification, cookie, "{}");
                return Mtc.ZOK;
            }
            JArray statuses = new JArray();
            foreach (string uri in JsonConvert.DeserializeObject<List<string>>(userUris))
            {
                MtcUe.Account account = MtcUe.find(MtcUser.Mtc_UserGetId(uri));
                int status = account == null ? MtcCli.MTC_ACCOUNT_STATUS_NOT_FOUND
                    : account == self ? MtcCli.MTC_ACCOUNT_STATUS_ONLINE : MtcCli.MTC_ACCOUNT_STATUS_OFFLINE;
                statuses.Add(new JObject { { "UserUri", uri }, { "Status", status } });
            }
            Mtc.notify(MtcBuddyQueryUsersStatusOkNotification, cookie, statuses.ToString(Formatting.None));
            return Mtc.ZOK;
        }
    }
}
