namespace WELSAVEL.JCStorage
{
    /// <summary>
    /// 文件操作方向类型
    /// </summary>
    public enum JCStorageItemDirection
    {
        /**
         * 上传
         */
        Upload = 0,
        
        /**
         * 下载
         */
        Download = 1,
    }
}
