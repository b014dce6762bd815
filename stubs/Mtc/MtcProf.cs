// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcProf, written from the callers in src/.
// The settings that MtcCallDb keeps are already in memory for the process: saving them succeeds.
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
