using Juphoon.Mtcm;

namespace WELSAVEL.IxroRo.Params
{
    public enum JCLogParamType
    {
        Info,
        Error,
    }
}
