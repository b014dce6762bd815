// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcMedia, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcMedia
    {
        public static readonly string MtcMediaFileTypeKey = "MtcMediaFileTypeKey";
        public static readonly string MtcMediaVideoFillModeKey = "MtcMediaVideoFillModeKey";
        public static readonly string MtcMediaVideoFrameRateKey = "MtcMediaVideoFrameRateKey";
        public static readonly string MtcMediaVideoQualityKey = "MtcMediaVideoQualityKey";
        public static readonly string MtcMediaVideoRecordOptionKey = "MtcMediaVideoRecordOptionKey";
    }
}
