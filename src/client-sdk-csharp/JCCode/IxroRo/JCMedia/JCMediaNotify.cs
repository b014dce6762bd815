namespace WELSAVEL.IxroRo.Notify
{
    using WELSAVEL.JCTool;

    using Zenvato.Mtc;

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
}
