/*
 * Turns a named client notification and its JSON body into one event object whose type field says
 * which login, logout or reconnect event occurred. The constructor checks the name against each
 * MtcCli notification constant in turn and fills only the payload for the match. Reconnect events
 * set only type, so readers should check type before reading any payload field.
 */
using System;

using Juphoon.Mtc;

namespace WELSAVEL.IxroRo.Notify
{
    //客户端登录等状态改变

    internal class JCCliNotify
    {
        //事件类型
        internal JCCliNotifyType type;

        internal JCCliNotifyLoginOk loginOk;
        internal JCCliNotifyLoginFail loginFail;
        internal JCCliNotifyDidLogout didLogout;
        internal JCCliNotifyLogouted logouted;

        /// <summary>
        /// The JSON is parsed before the name is checked, so it is parsed even for events that
        /// ignore it. A name matching no constant leaves type as None and every payload null.
        /// </summary>
        public JCCliNotify(string name, string json)
        {
            type = JCCliNotifyType.None;
            JCTool.JsonCli jsonCli = MtcApi.GetJsonObject<JCTool.JsonCli>(json);
            if (name.Equals(MtcCli.MtcCliServerLoginOkNotification))//登录成功
            {
                this.type = JCCliNotifyType.LoginOk;
                this.loginOk = new JCCliNotifyLoginOk();
                // The uid comes from the MtcUe API at construction time, not from the JSON body.
                this.loginOk.uid = MtcUe.Mtc_UeGetUid();
                return;
            }
            else if (name.Equals(MtcCli.MtcCliServerLoginDidFailNotification))//登录失败
            {
                this.type = JCCliNotifyType.LoginFail;
                this.loginFail = new JCCliNotifyLoginFail();
                this.loginFail.statusCode = jsonCli.MtcCliStatusCodeKey;
                return;
            }
            else if (name.Equals(MtcCli.MtcCliServerDidLogoutNotification))
            {
                this.type = JCCliNotifyType.DidLogout;
                this.didLogout = new JCCliNotifyDidLogout();
                this.didLogout.statusCode = jsonCli.MtcCliStatusCodeKey;
                return;
            }
            else if (name.Equals(MtcCli.MtcCliServerLogoutedNotification))
            {
                this.type = JCCliNotifyType.Logouted;
                this.logouted = new JCCliNotifyLogouted();
                this.logouted.statusCode = jsonCli.MtcCliStatusCodeKey;
                return;
            }
            else if (name.Equals(MtcCli.MtcCliReconnectingNotification))
            {
                this.type = JCCliNotifyType.Reconnecting;
                return;
            }
            else if (name.Equals(MtcCli.MtcCliReconnectOkNotification))
            {
                this.type = JCCliNotifyType.ReconnectOk;
                return;
            }
        }
    }
}
