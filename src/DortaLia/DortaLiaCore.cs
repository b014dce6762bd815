using System;
using System.Xml.Serialization;
using WELSAVEL.IxroRo.Notify;
using Juphoon.Mtc;
using Newtonsoft.Json;
using WELSAVEL.IxroRo;
using WELSAVEL.MtcSdk;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;

namespace WELSAVEL.DortaLia
{
    /// <summary>
    /// sip电话入会信息描述，在创建或入会时使用
    /// 应用需要电话入会时，在创建安排或者入会时，自己创建本类，并配置相应属性
    /// </summary>
    public class DortaLiaSipInviteInfo
    {
        /// <summary>
        /// 被邀请的sip口令，可以是号码、号码@地址:端口或号码@域名
        /// </summary>
        public string SipCallee;

        /// <summary>
        /// sip号码，非sip连接下，可不调用。电话入会的呼出电话号码
        /// </summary>
        public string CallerNum;

        /// <summary>
        /// 别名，非sip连接下，可不调用。对方终端显示的别名
        /// </summary>
        public string DisplayName;

        /// <summary>
        /// 是否sipUri链接，true：sip注册号是一个完整的sipUri； false:sip注册号是一个手机号（第三方系统根据手机号映射生成sipUri）
        /// </summary>
        public bool IsSipUri;

        /// <summary>
        ///是否开启视频false:关闭
        /// </summary>
        public bool IsVideo;

        /// <summary>
        ///是否依据sipUri路由 true : 根据sipUri路由 false : 根据手机号码路由
        /// </summary>
        public bool IsRoute;

        /// <summary>
        /// 是否存在mcu之后true: 有MCU;false :无mcu
        /// </summary>
        public bool IsMcu;

        /// <summary>
        /// DTMF口令，非dtmf连接下，可不调用。会议号+与会者口令,合法数字#23143#341151231<para> #23143是与会者口令, #341151231是会议号</para>
        /// </summary>
        public string DtmfPassowrd;

        /// <summary>
        /// sip到核心网的连接方式 TCP/UDP
        /// </summary>
        public string CoreNetwork;

        /// <summary>
        /// Builds the SIP gateway delivery JSON. The four flags are always written. DisplayName and
        /// DtmfPassowrd are added only when non-null, so a null one omits its key rather than
        /// writing a JSON null. Returns null if building throws.
        /// </summary>
        internal string BuildSipConfig()
        {
            try
            {
                JObject jobj = new JObject();
                // The Conf2 mode key is always sent as true, whatever the other settings are.
                jobj.Add(MtcSgw.MtcSgwDeliConf2ModeKey,true);
                jobj.Add(MtcSgw.MtcSgwDeliIsCalleeSipUriKey, this.IsSipUri);
                jobj.Add(MtcSgw.MtcSgwDeliIsRoutedBySipUriKey, this.IsRoute);
                jobj.Add(MtcSgw.MtcSgwDeliIsMcuKey, this.IsMcu);
                jobj.Add(MtcSgw.MtcSgwDeliIsVideoKey, this.IsVideo);
                if (this.DisplayName != null)
                {
                     jobj.Add(MtcSgw.MtcSgwDeliCalleeDisplayNameKey, this.DisplayName);
                }
                if (this.DtmfPassowrd != null)
                {
                     jobj.Add(MtcSgw.MtcSgwDeliDtmfPwdKey, this.DtmfPassowrd);
                }
                // JObject.ToString() emits indented JSON by default, so the result spans several
                // lines.
                return jobj.ToString();
            }
            catch (Exception)
            {

            }
            return null;
        }
        
    }
    public class DortaLiaInviteInfo
    {
        /// <summary>
        /// 被邀请人的账号
        /// </summary>
        public string UserId;

        /// <summary>
        /// 被邀请人的账号类型
        /// </summary>
        public DortaLiaUserIdType UserIdType;

        /// <summary>
        /// 对方显示的别名
        /// </summary>
        public string DisplayName;
  
        /// <summary>
        /// 自定义信息
        /// </summary>
        public string ExpandInfo;
        
    }
    /// <summary>
    /// Each flag marks which field changed in a single update, so handlers can skip changes they do
    /// not care about.
    /// </summary>
    public class DortaLiaParticipantChangedParam
    {
       
        /// <summary>
        /// 扩展参数被修改
        /// </summary>
        public bool ExpandInfoChanged;
        /// <summary>
        /// 是否静音字段被修改
        /// </summary>
        public bool IsMuteChanged;

        /// <summary>
        /// 是否上传音频发生改变
        /// </summary>
        public bool IsAudioChanged;
        /// <summary>
        /// 是否上传视频发生改变
        /// </summary>
        public bool IsVideoChanged;
    }
}
