/*
 * Recording state: None at 0 is the default, then Ready and Running.
 */
namespace WELSAVEL.DortaLia
{
    public enum DortaLiaRecordState
    {
        /**
         * 无状态
         */
        None = 0,

        /**
         * 准备状态
         */
        Ready = 1,

        /**
         * 运行中
         */
        Running = 2,
    }
}
