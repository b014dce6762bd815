
/*
 * One enum says whether a video render is identified by render id or by camera. The other names
 * the render action to perform.
 */
namespace WELSAVEL.IxroRo.Params
{
    public enum JCVideoRenderParamMark
    {
        RenderId,
        Camera,
    }
    public enum JCVideoRenderParamType
    {
        Start,
        Stop,
        Replace,
        Rotate,
        Snapshot,
    }
}
