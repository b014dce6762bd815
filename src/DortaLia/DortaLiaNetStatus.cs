/*
 * Grades network quality from Disconnected at 0 up to VeryGood at 5, so a higher number always
 * means a better connection.
 */
namespace WELSAVEL.DortaLia
{
    public enum DortaLiaNetStatus
    {
        /**
         * 已断开
         */
        Disconnected = 0,

        /**
         * 很差
         */
        VeryBad = 1,

        /**
         * 差
         */
        Bad = 2,

        /**
         * 一般
         */
        Normal = 3,

        /**
         * 良好
         */
        Good = 4,

        /**
         * 很好
         */
        VeryGood = 5,
    }
}
