namespace WELSAVEL.JCStorage
{
    /// <summary>
    ///云盘文件上传或下载结果
    /// </summary>
    public enum JCStorageReason
    {
        None = 0,        ///*!< 无错误，合法结果*/
        NotLogin = 1,    ///*!< 未登录*/
        /// <summary>
        /// Names match JCGroupReason but numbers differ, so never cast between the two.
        /// </summary>
        TimeOut = 2,     ///*!< 请求超时*/
        NetWork = 3,     ///*!< 网络错误*/
        TooLarge = 4,    ///*!< 文件太大*/
        Expire = 5,      ///*!< 过期*/
        Other = 100      ///*!< 其他错误*/
    }
}
