/*
 * Lists the media settings a call can change, from camera attachment to recording.
 */
using WELSAVEL.MtcSdk;

namespace WELSAVEL.IxroRo.Params
{
    public enum JCCallMediaParamType
    {
        AttachCamera,
        Mute,
        SpeakerMute,
        Mix,
        UploadVideoStream,
        AudioRecord,
        VideoRecord,
    }
}
