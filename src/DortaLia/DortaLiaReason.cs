namespace WELSAVEL.DortaLia
{
    public enum DortaLiaReason
    {
        None = 0,        ///*!< 无错误，合法状态.*/
        NotLogin = 1,    ///*!< 未登录.*/
        TimeOut = 2,     ///*!< 请求超时.*/
        NewWorkError = 3,///*!< 网络错误.*/
        Kicked = 4,      ///*!< 被后者踢掉.*/
        Offline = 5,     ///*!< account offline*/
        Quit = 6,        ///*!< quit conference*/
        Over = 7,        ///*!< conference shutdown*/
        Full = 8,        ///*!< Meeting members are all full*/
        InvalidPassword = 9,///*!< password error*/
        Locked = 10,        ///*!< conf is locked*/
        GroupConfExist = 11,        ///*!< group conf exist*/
        NoConfInGroup = 12,     ///*!< the group has no conference*/
        ConfNumberNotFound = 13,     ///*!< conference number not exist*/
        ConfNumberExist = 14, ///*!< conference number exist*/
        Other = 100
    }
}
