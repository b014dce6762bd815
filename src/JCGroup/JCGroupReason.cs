namespace WELSAVEL.JCGroup
{
    /// <summary>
    ///Group reason(群组相关操作错误原因)
    /// </summary>
    public enum JCGroupReason
    {
        None = 0,		///*!< 无错误，合法结果.*/
        NotLogin = 1,	///* not login*/
        CallFunctionError = 2,///* call function failed*/
        TimeOut = 3,	///* Request time out*/
        NetWork = 4,	///* network error*/
        ParamInvalid = 5,	///* paramter is invalid*/
        /// <summary>
        /// Other is 100, not 6, so values are not contiguous.
        /// </summary>
        Other = 100
    }
}
