namespace WELSAVEL.DortaLia
{
    /// <summary>
    /// 会中聊天权限
    /// </summary>
    public enum DortaLiaChatPermissionType
    {
        /// <summary>
        /// 自由
        /// </summary>
        Free,

        /// <summary>
        /// 普通成员只能公聊
        /// </summary>
        PublicOnly,

        /// <summary>
        /// 普通成员只能跟主席私聊
        /// </summary>
        ChairmanOnly,

        /// <summary>
        /// 禁止所有聊天
        /// </summary>
        Forbid
    }

    /// <summary>
    /// 会议属性
    /// </summary>
    public enum DortaLiaPropertyType
    {
        /// <summary>
        /// 入会静音
        /// </summary>
        MuteJoin,

        /// <summary>
        /// 允许与会者主动取消静音
        /// </summary>
        AllowParticipantUnmute,

        /// <summary>
        /// 聊天权限
        /// </summary>
        ChatPermission,

        /// <summary>
        /// 入会后不开启视频
        /// </summary>
        VideoOffWhenJoined,

        /// <summary>
        /// 允许与会者自行开启视频
        /// </summary>
        AllowParticipantOpenVideo
    }
}
