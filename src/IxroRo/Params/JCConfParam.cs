/*
 * Internal enum choosing whether a conference exit leaves or terminates it.
 */
using WELSAVEL.MtcSdk;
using WELSAVEL.JCTool;

namespace WELSAVEL.IxroRo.Params
{
    internal enum JCConfLeaveType
    {
        LEAVE,
        TERMINATE,
    }
}
