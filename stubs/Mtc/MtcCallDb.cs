// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcCallDb, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcCallDb
    {

        public static string Mtc_CallDbGetAudioCodecByPriority(byte p1)
        {
            return "";
        }

        public static uint Mtc_CallDbGetAudioCodecCount()
        {
            return 0;
        }

        public static int Mtc_CallDbGetResolutionControlMode()
        {
            return Mtc.ZOK;
        }

        public static string Mtc_CallDbGetSuptAudioCodec(uint p1)
        {
            return "";
        }

        public static uint Mtc_CallDbGetSuptAudioCodecCount()
        {
            return 0;
        }

        public static string Mtc_CallDbGetSuptVideoCodec(uint p1)
        {
            return "";
        }

        public static uint Mtc_CallDbGetSuptVideoCodecCount()
        {
            return 0;
        }

        public static int Mtc_CallDbGetVideoArs()
        {
            return Mtc.ZOK;
        }

        public static string Mtc_CallDbGetVideoCodecByPriority(byte p1)
        {
            return "";
        }

        public static uint Mtc_CallDbGetVideoCodecCount()
        {
            return 0;
        }

        public static int Mtc_CallDbSetAudioCodecByPriority(string p1, byte p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CallDbSetAudioCodecEnable(string p1, int p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CallDbSetResolutionControlMode(int p1)
        {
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

        public static int Mtc_CallDbSetVideoArs(int p1)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CallDbSetVideoCodecByPriority(string p1, byte p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_CallDbSetVideoCodecEnable(string p1, int p2)
        {
            return Mtc.ZOK;
        }
    }
}
