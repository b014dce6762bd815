namespace WELSAVEL.JCNet
{
    /// <summary>
    /// 网络回调接口
    /// </summary>
    public interface JCNetCallback
    {
        /// <summary>
        /// 网络切换事件通知
        /// </summary>
        /// <param name="newNetType">当前网络类型</param>
        /// <param name="oldNetType">之前网络类型</param>
        void onNetChange(int newNetType, int oldNetType);
    }
}
