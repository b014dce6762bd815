/*
 * Pairs a conference id with a property content string.
 */
namespace WELSAVEL.IxroRo.Params
{
    internal class JCConfPropertyParam
    {
        public long confId;
        public string content;
    }
}
