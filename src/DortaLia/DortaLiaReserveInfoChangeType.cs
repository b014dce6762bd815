/*
 * Kinds of change reported for a reserved conference: start, end, online member count and
 * successful reservation.
 */
namespace WELSAVEL.DortaLia
{
    public enum DortaLiaReserveInfoChangeType
    {
        /**
         * 预约会议开始
         */
        Start = 0,

        /**
         * 预约会议结束
         */
        End = 1,

        /**
         * 预约会议在线人数
         */
        OnlineMemberCount = 2,
        
        /**
         * 预约成功
         */
        Reserved = 3,
    }
}
