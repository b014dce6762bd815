// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcBuddy, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcBuddy
    {
        public static readonly string MtcBuddyQueryUsersStatusDidFailNotification = "MtcBuddyQueryUsersStatusDidFailNotification";
        public static readonly string MtcBuddyQueryUsersStatusOkNotification = "MtcBuddyQueryUsersStatusOkNotification";

        public static int Mtc_BuddyQueryUsersStatus(uint p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }
    }
}
