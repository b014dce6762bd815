/*
 * Selects whether a reserved conference uses audio or video.
 */
namespace WELSAVEL.DortaLia
{
    public enum DortaLiaReserveInfoMediaType
    {
        /**
         * 语音
         */
        Audio = 0,

        /**
         * 视频
         */
        Video = 1,
    }
}
