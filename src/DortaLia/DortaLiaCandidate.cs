using WELSAVEL.IxroRo.Notify;
using Juphoon.Mtc;
using WELSAVEL.IxroRo;
using WELSAVEL.MtcSdk;
using Newtonsoft.Json.Linq;
namespace WELSAVEL.DortaLia
{
    /// <summary>
    /// 接入点
    /// </summary>
    public class DortaLiaCandidate
    {
        /// <summary>
        /// 账号
        /// </summary>
        public string UserId;


        /// <summary>
        /// 账号类型
        /// </summary>
        public DortaLiaUserIdType UserIdType;

        /// <summary>
        /// 别名
        /// </summary>
        public string DisplayName;
    }
}
