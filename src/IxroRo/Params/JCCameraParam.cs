/*
 * Internal enum naming the three camera actions: start, stop and switch.
 */
using WELSAVEL.MtcSdk;

namespace WELSAVEL.IxroRo.Params
{
    internal enum JCCameraParamType
    {
        Start,
        Stop,
        Switch,
    }
}
