namespace WELSAVEL.JCTool
{
    /// <summary>
    /// 日志级别
    /// </summary>
    public enum JCLogLevel
    {
        /**
         * 不输出log
         */
        Disable = 0,
        
        /**
         * 输出错误log
         */
        Error = 1,
        
        /**
         * 输出所有Trace
         */
        Info = 2,
    };
}
