/*
 * Tracks one group-info fetch made of two native requests matched by cookie: a group refresh, then
 * a properties query. deal passes each notification to dealGroupInfo, which stores the refresh
 * JSON and asks for the properties. It then copies the group's Name into the stored data as
 * DisplayName and leaves the result in _notify. _finish becomes true once a final notification is
 * ready, and a failure at any step becomes a refresh-failed notification.
 */
using System;
using Juphoon.Mtc;
using WELSAVEL.IxroRo.Notify;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using WELSAVEL.IxroRo.Params;

namespace WELSAVEL.MtcSdk
{
    class MtcWrapOperation
    {
        internal bool _finish;
        internal MtcWrapOperationType _type;
        /// <summary>
        /// The constructor only clears _finish and creates JsonInfo. _cookie, _type and
        /// _fetchGroupInfoParam must be set afterwards, since deal and dealGroupInfo read them.
        /// </summary>
        internal int _cookie;
        internal JCNotify _notify;
        internal JCFetchGroupParam _fetchGroupInfoParam;
        internal JObject JsonInfo;

        internal enum MtcWrapOperationType {
            MtcWrapOperationTypeGroupInfo,
        }

        internal MtcWrapOperation()
        {
            _finish = false;
            JsonInfo = new JObject();
        }

        internal bool deal(int cookie, string name, string info)
        {
            // Returns false so the caller knows this operation did not take the notification.
            if (cookie != _cookie)
            {
                return false;
            }

            if (_type == MtcWrapOperationType.MtcWrapOperationTypeGroupInfo)
            {
                _finish = dealGroupInfo(name, info);
                return true;
            }
            return false;
        }

        internal bool dealGroupInfo(string name, string info)
        {
            //刷新群信息成功
            if (name == MtcGroup.MtcGroupRefreshOkNotification)
            {
                //开始获取群信息
                if (MtcGroup.Mtc_GroupGetProperties((uint)_cookie, _fetchGroupInfoParam.groupId) != Mtc.ZOK)
                {
                    // A refused properties request ends the fetch with reason 2002.
                    notifyRefreshFail(2002);
                    return true;
                }

                try {
                    // JObject.Add throws if the key is already present, so a second refresh-ok for
                    // this cookie turns into a failure.
                    JsonInfo.Add(MtcGroup.MtcGroupRefreshOkNotification, info);
                } catch (Exception e) {
                    e.ToString();
                    notifyRefreshFail(2002);
                    return true;
                }
                
                // Returning false leaves _finish unset while the properties reply is awaited.
                return false;
            }
            //刷新群信息失败
            else if (name == MtcGroup.MtcGroupRefreshDidFailNotification)
            {
                _notify = JCNotify.create(name, _cookie, info);
            }
            //获取群详情成功
            else if (name == MtcGroup.MtcGroupGetPropertiesOkNotification)
            {
                try {
                    // Both payloads are parsed as JsonGroup: the stored refresh data supplies the
                    // group, and the properties reply supplies Properties.Name. Any exception in
                    // parsing or merging is reported as failure 2002.
                    var group = MtcApi.GetJsonObject<JCTool.JsonGroup>(JsonInfo[MtcGroup.MtcGroupRefreshOkNotification].ToString());
                    var groupProperties = MtcApi.GetJsonObject<JCTool.JsonGroup>(info);
                    group.DisplayName = groupProperties.Properties.Name;
                    var groupInfo = JsonConvert.SerializeObject(group);
                    _notify = JCNotify.create(MtcGroup.MtcGroupRefreshOkNotification, _cookie, groupInfo);
                } catch (Exception e) {
                    e.ToString();
                    notifyRefreshFail(2002);
                    return true;
                }
            }
            //获取群详情失败
            else if (name == MtcGroup.MtcGroupGetPropertiesDidFailNotification)
            {
                // A properties failure is reported under the refresh-failed name, so the result
                // carries one failure name for the whole fetch.
                _notify = JCNotify.create(MtcGroup.MtcGroupRefreshDidFailNotification, _cookie, info);
            }
            // Any other notification name also ends the operation, without setting _notify.
            return true;

        }

        private void notifyRefreshFail(int reason)
        {
            var info = new JObject();

            try {
                // The failure payload holds rid type 0, the group id, the reason and an empty
                // detail. If building it throws, the keys already added are still sent.
                info.Add(MtcGroup.MtcGroupRidTypeKey, 0);
                info.Add(MtcGroup.MtcGroupRidKey, _fetchGroupInfoParam.groupId);
                info.Add(MtcGroup.MtcGroupReasonCodeKey, reason);
                info.Add(MtcGroup.MtcGroupReasonDetailKey, "");
            } catch (Exception e) {
                e.ToString();
            }

            _notify = JCNotify.create(MtcGroup.MtcGroupRefreshDidFailNotification, _cookie, info.ToString());
        }
    }
}
