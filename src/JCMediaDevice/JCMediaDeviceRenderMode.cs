namespace WELSAVEL.JCMediaDevice
{
    /// <summary>
    /// 帧渲染模式
    /// </summary>
    public enum JCMediaDeviceRenderMode
    {
        /**
         * 等比拉伸 
         * 
         * - 按照视频原始比例对视频进行铺满缩放。此方式下，视频可能会有部分被裁剪
         */
        FULLSCREEN = 0,

        /**
         * 完整 
         * 
         * - 视频尽可能铺满渲染窗口。此方式下，可能会出现视频无法铺满窗口或视频被部分裁剪的情况
         */
        FULLCONTENT = 1,

        /**
         * 自动 
         * 
         * - 视频宽高比与窗口宽高相差特别明显的时候使用 FULLSCREEN 模式
         * 
         * - 其他情况使用 FULLCONTENT 模式
         */
        AUTO = 2,
    }
}
