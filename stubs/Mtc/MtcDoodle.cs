// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcDoodle, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcDoodle
    {
        public static readonly string MtcDoodleActionTypeKey = "MtcDoodleActionTypeKey";
        public static readonly string MtcDoodleBrushKey = "MtcDoodleBrushKey";
        public static readonly string MtcDoodleColorKey = "MtcDoodleColorKey";
        public static readonly string MtcDoodleContentKey = "MtcDoodleContentKey";
        public static readonly string MtcDoodlePageIdKey = "MtcDoodlePageIdKey";
        public static readonly string MtcDoodleUserUriKey = "MtcDoodleUserUriKey";
        public static readonly string MtcDoodleWidthKey = "MtcDoodleWidthKey";
    }
}
