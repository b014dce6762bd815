// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcCallDb, the call settings, written
// from the callers in src/. It keeps the supported audio and video codecs, the enabled ones in
// priority order (enabling adds at the end, disabling removes, setting a priority moves), the
// video ARS level (0 to 3) and the resolution control mode; an unknown codec fails.
using System;
using System.Collections.Generic;

namespace Juphoon.Mtc
{
    public static partial class MtcCallDb
    {
        /// <summary>A kind of codec: the supported ones, and the enabled ones by priority (0 first).</summary>
        private class Codecs
        {
            private readonly string[] _supported;
            private readonly List<string> _enabled;

            internal Codecs(params string[] supported)
            {
                _supported = supported;
                _enabled = new List<string>(supported);
            }

            internal uint suptCount()
            {
                return (uint)_supported.Length;
            }

            internal string supt(uint index)
            {
                return index < _supported.Length ? _supported[index] : null;
            }

            internal uint count()
            {
                lock (_enabled)
                {
                    return (uint)_enabled.Count;
                }
            }

            internal string byPriority(byte priority)
            {
                lock (_enabled)
                {
                    return priority < _enabled.Count ? _enabled[priority] : null;
                }
            }

            internal int enable(string codec, int enable)
            {
                if (Array.IndexOf(_supported, codec) < 0)
                {
                    return Mtc.ZFAILED;
                }
                lock (_enabled)
                {
                    if (enable == Mtc.ZFALSE)
                    {
                        _enabled.Remove(codec);
                    }
                    else if (!_enabled.Contains(codec))
                    {
                        _enabled.Add(codec);
                    }
                }
                return Mtc.ZOK;
            }

            internal int setPriority(string codec, byte priority)
            {
                lock (_enabled)
                {
                    if (!_enabled.Remove(codec))
                    {
                        return Mtc.ZFAILED;
                    }
                    _enabled.Insert(Math.Min(priority, _enabled.Count), codec);
                }
                return Mtc.ZOK;
            }
        }

        private static readonly Codecs _audio = new Codecs("opus", "G722", "PCMU", "PCMA", "iLBC");
        private static readonly Codecs _video = new Codecs("H264", "VP8");
        private static int _videoArs;
        private static int _resolutionControlMode;

        public static string Mtc_CallDbGetAudioCodecByPriority(byte priority)
        {
            return _audio.byPriority(priority);
        }

        public static uint Mtc_CallDbGetAudioCodecCount()
        {
            return _audio.count();
        }

        public static int Mtc_CallDbGetResolutionControlMode()
        {
            return _resolutionControlMode;
        }

        public static string Mtc_CallDbGetSuptAudioCodec(uint index)
        {
            return _audio.supt(index);
        }

        public static uint Mtc_CallDbGetSuptAudioCodecCount()
        {
            return _audio.suptCount();
        }

        public static string Mtc_CallDbGetSuptVideoCodec(uint index)
        {
            return _video.supt(index);
        }

        public static uint Mtc_CallDbGetSuptVideoCodecCount()
        {
            return _video.suptCount();
        }

        public static int Mtc_CallDbGetVideoArs()
        {
            return _videoArs;
        }

        public static string Mtc_CallDbGetVideoCodecByPriority(byte priority)
        {
            return _video.byPriority(priority);
        }

        public static uint Mtc_CallDbGetVideoCodecCount()
        {
            return _video.count();
        }

        public static int Mtc_CallDbSetAudioCodecByPriority(string codec, byte priority)
        {
            return _audio.setPriority(codec, priority);
        }

        public static int Mtc_CallDbSetAudioCodecEnable(string codec, int enable)
        {
            return _audio.enable(codec, enable);
        }

        public static int Mtc_CallDbSetResolutionControlMode(int mode)
        {
            _resolutionControlMode = mode;
            return Mtc.ZOK;
        }

        public static int Mtc_CallDbSetTtoRecv(int p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CallDbSetTtoSend(int p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CallDbSetVideoArs(int level)
        {
            if (level < 0 || level > 3)
            {
                return Mtc.ZFAILED;
            }
            _videoArs = level;
            return Mtc.ZOK;
        }

        public static int Mtc_CallDbSetVideoCodecByPriority(string codec, byte priority)
        {
            return _video.setPriority(codec, priority);
        }

        public static int Mtc_CallDbSetVideoCodecEnable(string codec, int enable)
        {
            return _video.enable(codec, enable);
        }
    }
}
