namespace WELSAVEL.JCMediaDevice
{
    /// <summary>
    /// 画面顺时针旋转角度
    /// </summary>
    public enum JCMeidaDeviceVideoCanvasRoatate
    {
        ///顺时针旋转0度
        Angle0 = 0,
        ///顺时针旋转90度
        Angle90 = 90,
        ///顺时针旋转180度
        Angle180 = 180,
        ///顺时针旋转270度
        Angle270 = 270,
    }
}
