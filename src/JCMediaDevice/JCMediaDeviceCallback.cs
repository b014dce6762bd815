/*
 * Callback interface for media device events: camera updates, audio output and input type changes,
 * and generic events carrying an id and JSON.
 */
namespace WELSAVEL.JCMediaDevice
{
    public interface JCMediaDeviceCallback
    {

        void onCameraUpdate();

        void onAudioOutputTypeChange(string audioOutputType);

        void onAudioInputTypeChange(string audioInputType);

        void onEventHandler(int eventId, string json);
    }
}
