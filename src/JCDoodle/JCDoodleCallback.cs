namespace WELSAVEL.JCDoodle
{
    /// <summary>
    /// 白板回调接口
    /// </summary>
    public interface JCDoodleCallback
    {
        /// <summary>
        /// 涂鸦消息生成回调
        /// </summary>
        /// <param name="doodleAction">已发送的消息</param>
        void onDoodleActionGenerated(JCDoodleAction doodleAction);
    }
}
