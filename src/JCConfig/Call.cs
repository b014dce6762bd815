/*
 * Wraps the native call-database settings from Juphoon.Mtc: video ARS level, resolution control
 * mode, and the audio and video codec lists. Getters copy codec names into arrays sized by the
 * native count. Codec setters also call Mtc_ProfSaveProvision and report success only when the
 * combined status equals Mtc.ZOK.
 */
using System;

using Juphoon.Mtc;
using WELSAVEL.JCTool;

namespace WELSAVEL.JCConfig
{
    public class Call
    {
        /// <summary>
        /// 设置Video Ars级别
        /// </summary>
        /// <param name="enable"> 0 ~ 3 </param>
        /// <returns>是否成功</returns>
        public Boolean setVideoArs(int enable)
        {
            return MtcCallDb.Mtc_CallDbSetVideoArs(enable) == Mtc.ZOK;
        }

        public int getVideoArs()
        {
            return MtcCallDb.Mtc_CallDbGetVideoArs();
        }

        /// <summary>
        /// 设置视频流畅度模式，默认流畅模式
        /// </summary>
        /// <param name="enable">true:清晰模式 false：流畅模式</param>
        /// <returns></returns>
        public Boolean setVideoSmoothMode(Boolean enable)
        {
            // true maps to mode 0x00000001 and false to 0x00000000. getVideoSmoothMode reports
            // true only for 0x00000001, so any other stored value reads as false.
            return (enable ? MtcCallDb.Mtc_CallDbSetResolutionControlMode(0x00000001) : MtcCallDb.Mtc_CallDbSetResolutionControlMode(0x00000000)) == Mtc.ZOK;
        }

        /// <summary>
        /// 返回true:清晰模式 false：流畅模式
        /// </summary>
        /// <returns></returns>
        public Boolean getVideoSmoothMode()
        {
            return MtcCallDb.Mtc_CallDbGetResolutionControlMode() == 0x00000001;
        }

        public String[] getEnableAudioCodec()
        {
            // The array length comes from the enabled-codec count and index i is used as the
            // priority, so codecs[0] holds the priority-0 codec; i is cast to byte to match the
            // native priority parameter.
            String[] codecs = new String[MtcCallDb.Mtc_CallDbGetAudioCodecCount()];
            for (uint i = 0; i < MtcCallDb.Mtc_CallDbGetAudioCodecCount(); i++)
            {
                codecs[i] = MtcCallDb.Mtc_CallDbGetAudioCodecByPriority((byte)i);
            }

            return codecs;
        }

        public String[] getSuptAudioCodec()
        {
            String[] codecs = new String[MtcCallDb.Mtc_CallDbGetSuptAudioCodecCount()];
            for (uint i = 0; i < MtcCallDb.Mtc_CallDbGetSuptAudioCodecCount(); i++)
            {
                // Supported codecs are read by plain index rather than by priority.
                codecs[i] = MtcCallDb.Mtc_CallDbGetSuptAudioCodec(i);
            }

            return codecs;
        }

        public Boolean setAudioCodecEnable(String codec, int enable)
        {
            // The bitwise | evaluates both calls, so the provision save runs even when the enable
            // call does not return ZOK; the OR of the two status codes is then compared with
            // Mtc.ZOK.
            return (MtcCallDb.Mtc_CallDbSetAudioCodecEnable(codec, enable) | MtcProf.Mtc_ProfSaveProvision()) == Mtc.ZOK;
        }

        public Boolean setAudioCodecByPriority(String codec, byte priority)
        {
            return (MtcCallDb.Mtc_CallDbSetAudioCodecByPriority(codec, priority) | MtcProf.Mtc_ProfSaveProvision()) == Mtc.ZOK;
        }

        public String[] getEnableVideoCodec()
        {
            String[] codecs = new String[MtcCallDb.Mtc_CallDbGetVideoCodecCount()];
            for (uint i = 0; i < MtcCallDb.Mtc_CallDbGetVideoCodecCount(); i++)
            {
                codecs[i] = MtcCallDb.Mtc_CallDbGetVideoCodecByPriority((byte)i);
            }

            return codecs;
        }

        public String[] getSuptVideoCodec()
        {
            String[] codecs = new String[MtcCallDb.Mtc_CallDbGetSuptVideoCodecCount()];
            for (uint i = 0; i < MtcCallDb.Mtc_CallDbGetSuptVideoCodecCount(); i++)
            {
                codecs[i] = MtcCallDb.Mtc_CallDbGetSuptVideoCodec(i);
            }

            return codecs;
        }

        public Boolean setVideoCodecEnable(String codec, int enable)
        {
            return (MtcCallDb.Mtc_CallDbSetVideoCodecEnable(codec, enable) | MtcProf.Mtc_ProfSaveProvision()) == Mtc.ZOK;
        }

        public Boolean setVideoCodecByPriority(String codec, byte priority)
        {
            return (MtcCallDb.Mtc_CallDbSetVideoCodecByPriority(codec, priority) | MtcProf.Mtc_ProfSaveProvision()) == Mtc.ZOK;
        }
    }
}
