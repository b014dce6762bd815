/*
 * Field-only parameter objects for call operations: starting audio with output and input ids,
 * placing a call, media switches on a call id, statistics, ending a call with a reason, and camera
 * selection with size and frame rate. There are no constructors, so every field starts at false, 0
 * or null until the caller sets it.
 */
using System;

namespace WELSAVEL.IxroRo.Params
{
    class JCAudioParam
    {
        public Boolean start;
        public String outputId;
        public String inputId;
    }
    class JCCallCallParam
    {
        public String userId;
        public String displayName;
        public Boolean video;
        public String extraParam;
    }
    class JCCallMediaParam
    {
        public JCCallMediaParamType type;
        public long callId;
        public Boolean enable;
        public String optionalValue;
        public Boolean remote;
        /// 视频录制width
        public int videoRecordWidth;
        /// 视频录制height
        public int videoRecordHeight;
    }
    class JCCallStatistics
    {
        public long callId;
    }
    class JCCallTermParam
    {
        public long callId;
        public long reason;
        public string desc;
    }
    class JCCameraParam
    {
        public JCCameraParamType type;
        public String camera;
        public String switchedCamera;
        public int width;
        public int height;
        public int framerate;
    }
}
