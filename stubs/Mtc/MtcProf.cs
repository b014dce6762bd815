// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcProf, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcProf
    {

        public static int Mtc_ProfSaveProvision()
        {
            return Mtc.ZOK;
        }
    }
}
