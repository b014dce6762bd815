/*
 * Names the three file operations: upload, download and cancel.
 */
namespace WELSAVEL.IxroRo.Params
{
    public enum JCFileParamType
    {
        Upload,
        Download,
        Cancel,
    }
}
