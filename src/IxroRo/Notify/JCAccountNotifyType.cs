/*
 * Lists the account notification kinds that JCAccount.onNotify branches on, with explicit numbers
 * and a success and a failure value for each operation.
 */
namespace WELSAVEL.IxroRo.Notify
{
    internal enum JCAccountNotifyType
    {
         /// <summary>
         /// No branch in JCAccount.onNotify matches QueryUserStatusNone, so a notification with
         /// this type reaches no callback.
         /// </summary>
         QueryUserStatusNone = 0,
         QueryUserStatusOk = 1,
         QueryUserStatusFail = 2, 
         QueryAccountOk = 3,  
         QueryAccountFail = 4,  
         RequestAuthCodeSuccess = 5,  
         RequestAuthCodeFail = 6, 
         RegisterAccountSuccess = 7, 
         RegisterAccountFail = 8, 
         ResetPasswordSuccess = 9, 
         ResetPasswordFail = 10, 
         ChangePasswordSuccess = 11,
         ChangePasswordFail = 12, 
         FetchPasswordSuccess = 13, 
         FetchPasswordFail = 14,
         SetUserPropertiesSuccess = 15,
         SetUserPropertiesFail = 16, 
         GetUserPropertiesSuccess = 17, 
         GetUserPropertiesFail = 18,  
    }
}
