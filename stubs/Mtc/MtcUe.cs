// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcUe, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcUe
    {
        public const int MTC_UE_AUTHCODE_BYSMS = 1;
        public static readonly string MtcUeChangePasswordDidFailNotification = "MtcUeChangePasswordDidFailNotification";
        public static readonly string MtcUeChangePasswordOkNotification = "MtcUeChangePasswordOkNotification";
        public static readonly string MtcUeCreateDidFailNotification = "MtcUeCreateDidFailNotification";
        public static readonly string MtcUeCreateOkNotification = "MtcUeCreateOkNotification";
        public static readonly string MtcUeFetchPasswordDidFailNotification = "MtcUeFetchPasswordDidFailNotification";
        public static readonly string MtcUeFetchPasswordOkNotification = "MtcUeFetchPasswordOkNotification";
        public static readonly string MtcUeGetPropertiesDidFailNotification = "MtcUeGetPropertiesDidFailNotification";
        public static readonly string MtcUeGetPropertiesOkNotification = "MtcUeGetPropertiesOkNotification";
        public static readonly string MtcUePasswordKey = "MtcUePasswordKey";
        public static readonly string MtcUePropertyNameKey = "MtcUePropertyNameKey";
        public static readonly string MtcUePropertyValueKey = "MtcUePropertyValueKey";
        public static readonly string MtcUeQueryAccountDidFailNotification = "MtcUeQueryAccountDidFailNotification";
        public static readonly string MtcUeQueryAccountOkNotification = "MtcUeQueryAccountOkNotification";
        public static readonly string MtcUeReasonKey = "MtcUeReasonKey";
        public static readonly string MtcUeRequestAuthCodeDidFailNotification = "MtcUeRequestAuthCodeDidFailNotification";
        public static readonly string MtcUeRequestAuthCodeOkNotification = "MtcUeRequestAuthCodeOkNotification";
        public static readonly string MtcUeResetPasswordDidFailNotification = "MtcUeResetPasswordDidFailNotification";
        public static readonly string MtcUeResetPasswordOkNotification = "MtcUeResetPasswordOkNotification";
        public static readonly string MtcUeSetPropertiesDidFailNotification = "MtcUeSetPropertiesDidFailNotification";
        public static readonly string MtcUeSetPropertiesOkNotification = "MtcUeSetPropertiesOkNotification";

        public static int Mtc_UeChangePassword(uint p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeCreate(int p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeCreateWithAuthCodeX(uint p1, string p2, string p3, string p4, string p5)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeFetchPasswordX(uint p1, string p2, string p3, string p4)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeGetProperties(uint p1, string p2)
        {
            return Mtc.ZOK;
        }

        public static string Mtc_UeGetUid()
        {
            return "";
        }

        public static string Mtc_UeGetUri()
        {
            return "";
        }

        public static int Mtc_UeQueryAccountX(uint p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeRequestAuthCodeX(uint p1, uint p2, string p3, string p4, int p5, int p6, int p7, string p8, string p9)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeResetPasswordX(uint p1, string p2, string p3, string p4, string p5)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_UeSetProperties(uint p1, string p2)
        {
            return Mtc.ZOK;
        }
    }
}
