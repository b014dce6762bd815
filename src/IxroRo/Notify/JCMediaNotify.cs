/*
 * Holds a numbered media-engine event with its JSON left unparsed, and defines the event numbers
 * that signal audio and video errors.
 */
namespace WELSAVEL.IxroRo.Notify
{
    using WELSAVEL.JCTool;


    class JCMediaNotify
    {
        public int EventId { get; private set; }
        public string Json { get; private set; }

        public JCMediaNotify(int eventId, string json)
        {
            EventId = eventId;
            Json = json;
        }
    }

    /// <summary>
    /// ZMF 事件号（ZmfEngine.ZmfCb 收到的 eventId）
    /// </summary>
    static class JCMediaEvent
    {
        internal const int AUDIO_ERROR_OCCURRED = 2;
        internal const int VIDEO_ERROR_OCCURRED = 12;
    }
}
