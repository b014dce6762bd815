/*
 * Plain holder pairing a desktop's display name with its identifier.
 */
using System;

namespace WELSAVEL.JCMediaDevice
{
    public class JCMediaDeviceDesktop
    {
        public String desktopName;
        public String desktopId;
    }
}
