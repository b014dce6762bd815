/*
 * Plain holder pairing a window's display name with its identifier.
 */
using System;

namespace WELSAVEL.JCMediaDevice
{
    public class JCMediaDeviceWindow
    {
        public String windowName;
        public String windowId;
    }
}
