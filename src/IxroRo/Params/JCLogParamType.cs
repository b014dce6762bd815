
/*
 * Two log severities, Info and Error, numbered 0 and 1 implicitly.
 */
namespace WELSAVEL.IxroRo.Params
{
    public enum JCLogParamType
    {
        Info,
        Error,
    }
}
