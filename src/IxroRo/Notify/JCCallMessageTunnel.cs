/*
 * Tells info call messages apart from stream-data call messages.
 */
using Juphoon.Mtc;

namespace WELSAVEL.IxroRo.Notify
{
    internal enum JCCallMessageTunnel
    {
        CALL_MESSAGE_TYPE_INFO,
        CALL_MESSAGE_TYPE_STREAM_DATA
    }
}
