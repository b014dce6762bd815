// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcCallExt, written from the callers in src/.
// It holds only the members that src/ calls. No public class reaches them (only MtcEngine's call, call
// center and IM regions do), and this stand-in has no such service: their requests fail.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcCallExt
    {

        public static string Mtc_CallGetServerCallId(uint p1)
        {
            return "";
        }

        public static int Mtc_CallQueryMissed()
        {
            return Mtc.ZFAILED;
        }
    }
}
