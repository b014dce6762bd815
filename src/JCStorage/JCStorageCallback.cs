namespace WELSAVEL.JCStorage
{
    /// <summary>
    /// 云盘回调接口
    /// </summary>
    public interface JCStorageCallback
    {
        /// <summary>
        ///  文件信息或状态更新通知
        ///  
        /// - 文件上传下载过程中将多次回调此接口通知上传下载状态
        /// </summary>
        void onFileUpdate(JCStorageItem item);
    }
}
