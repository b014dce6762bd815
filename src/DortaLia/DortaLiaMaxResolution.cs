/*
 * Lists the highest supported video resolution as ordered tiers.
 */
namespace WELSAVEL.DortaLia
{
    public enum DortaLiaMaxResolution
    {
        MaxResolution360P = 0, ///最大支持360P分辨率
        MaxResolution720P = 1, ///最大支持720P分辨率
        /// <summary>
        /// Larger values mean higher resolutions.
        /// </summary>
        MaxResolution1080P = 2,    ///最大支持1080P分辨率
    }
}
