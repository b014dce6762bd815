/*
 * Classifies conference members; Unknown is -1, so the default value 0 means Video rather than
 * unknown.
 */
namespace WELSAVEL.DortaLia
{
    public enum DortaLiaParticipantType
    {
        /**
         * 未知
         */
        Unknown = -1,

        /**
         * 视频会议成员
         */
        Video = 0,

        /**
         * 音频会议成员
         */
        Audio = 1,

        /**
         * 观众会议成员
         */
        Audience = 2,
    }
}
