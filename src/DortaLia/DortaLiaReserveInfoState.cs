/*
 * Reserved conference states; All at -1 is a filter for list queries rather than one of the four
 * concrete states.
 */
namespace WELSAVEL.DortaLia
{
    public enum DortaLiaReserveInfoState
    {
        /**
          * 包括 预约中，进行中，已取消，已结束 （拉取预约会议列表的时候可以传此值）
          */
        All = -1,

        /**
         * 预约中
         */
        Reserved = 0,

        /**
         * 进行中
         */
        Started = 1,

        /**
         * 已取消
         */
        Canceled = 2,

        /**
         * 已结束
         */
        Ended = 3,
    }
}
