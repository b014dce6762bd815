namespace WELSAVEL.JCStorage
{
    /// <summary>
    /// 文件状态类型
    /// </summary>
    public enum JCStorageItemState
    {
        /**
         * 初始
         */
        Init = 0,
        
        /**
         * 传输中
         */
        Transfering = 1,
        
        /**
         * 传输完成
         */
        OK = 2,
        
        /**
         * 传输失败
         */
        Fail = 3,
        
        /**
         * 传输取消
         */
        Cancel = 4,
    }
}
