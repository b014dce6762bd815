/*
 * Enumerates the kinds of conference command notifications: lock, mute, chairman handover,
 * property updates, screen sharing, delivery joins, delay, focus, hand raising and role change.
 */
namespace WELSAVEL.DortaLia
{
    /// <summary>
    /// Values run without gaps from 0 to 13, and None is 0, so an uninitialized field of this type
    /// reads as an unknown command rather than a real one.
    /// </summary>
    public enum DortaLiaCommandInfoType
    {
        /**
         * 未知指令
         */
        None = 0,

        /**
         * 会议锁定
         */
        Lock = 1,

        /**
         * 强制静音
         */
        Mute = 2,

        /**
         * 会议中所有人强制静音
         */
        AllMute = 3,

        /**
         * 移交管理员
         */
        ChangeChariman = 4,

        /**
         * 自定义属性更新通知
         */
        CustomPropertyChanged = 5,

        /**
         * 开始共享通知
         */
        ScreenShareStart = 6,

        /**
         * 停止共享通知
         */
        ScreenShareStop = 7,

        /**
         * 交付会议期间新增成员加入会议
         */
        DeliveryJoin = 8,

        /**
         * 延时会议提示
         */
        DelayRemind = 9,
        
        /**
         * 延时会议
         */
        Delay = 10,

        /**
         * 聚焦视频请求远程发送端辅流
         */
        Focus = 11,

        /**
         * 手势
         */
        HandUp = 12,

        /**
         * 身份更替
         */
        ChangeRole = 13,
    }
}
