
/*
 * Enum of network parameter kinds, holding a single change type.
 */
using WELSAVEL.MtcSdk;

namespace WELSAVEL.IxroRo.Params
{
    public enum JCNetParamType
    {
        JCNetParamTypeChange,
    }
}
