/*
 * Field-only parameter objects for answering a call, call-center apply, check-in, create, query
 * and transfer requests, and sending a message on a call. JCCallFetchParam has no members. Nothing
 * is initialized, so fields start at false, 0 or null.
 */
using System;

namespace WELSAVEL.IxroRo.Params
{
    class JCCallAnswerParam
    {
        public long callId;
        public Boolean video;
    }
    class JCCallCenterApplyParam
    {
        public JCCallCenterApplyType type;
    }
    class JCCallCenterCheckInParam
    {
        public string groupId;
        public string userId;
    }
    class JCCallCenterCreateParam
    {
        public string callNumber;
        public string serialNumber;
        public string displayName;
        public int maxResolution;
    }
    class JCCallCenterQueryParam
    {
        public string groupId;
    }
    class JCCallCenterTransferParam
    {
        public String jsmId;
        public JCCallCenterTransferType type;
        public String toUserId;
    }
    class JCCallFetchParam
    {
        
    }

    class JCCallMessageParam
    {
        public long callId;
        public string content;
        public string messageType;
    }
}
