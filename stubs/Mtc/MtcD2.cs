// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcD2, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcD2
    {

        public static int Mtc_D2AddActionPosition(uint p1, float p2, float p3)
        {
            return Mtc.ZOK;
        }

        public static uint Mtc_D2CreateAction()
        {
            return 0;
        }

        public static int Mtc_D2DeleteAction(uint p1)
        {
            return Mtc.ZOK;
        }

        public static string Mtc_D2GetActionParms(uint p1)
        {
            return "";
        }

        public static string Mtc_D2GetActionPath(uint p1)
        {
            return "";
        }

        public static uint Mtc_D2ParseAction(string p1)
        {
            return 0;
        }

        public static string Mtc_D2PrintAction(uint p1)
        {
            return "";
        }

        public static int Mtc_D2SetActionParms(uint p1, string p2)
        {
            return Mtc.ZOK;
        }
    }
}
