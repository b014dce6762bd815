/*
 * Coarse volume levels; None at 0 marks an unknown or invalid reading, distinct from Zero.
 */
namespace WELSAVEL.DortaLia
{
    public enum DortaLiaVolumeStatus
    {
        /**
         * 未知，非法
         */
        None = 0,

        /**
         * 零
         */
        Zero = 1,

        /**
         * 低
         */
        Low = 2,

        /**
         * 中
         */
        Mid = 3,

        /**
         * 高
         */
        High = 4,
    }
}
