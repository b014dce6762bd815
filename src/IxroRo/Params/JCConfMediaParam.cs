/*
 * Enumerates conference media settings, from local audio and video through CDN streaming,
 * recording and desktop sharing.
 */
namespace WELSAVEL.IxroRo.Params
{
    public enum JCConfMediaParamType
    {
        LocalAudio,
        LocalVideo,
        LocalAll,
        RequestVideo,
        BindCamera,
        LocalAudioOut,

        Cdn,
        Record,
        DesktopShare,
        LocalAndRemoteVideo,
    }
}
