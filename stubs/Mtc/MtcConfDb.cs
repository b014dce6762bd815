// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcConfDb, written from the callers in src/.
// It holds only the members that src/ calls: the setting whether meetings name users by uid.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcConfDb
    {
        private static int _useUid;

        public static int Mtc_ConfDbGetUseUid()
        {
            return _useUid;
        }

        public static int Mtc_ConfDbSetUseUid(int useUid)
        {
            _useUid = useUid;
            return Mtc.ZOK;
        }
    }
}
