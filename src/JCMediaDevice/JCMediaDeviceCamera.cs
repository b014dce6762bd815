/*
 * Plain holder pairing a camera's display name with its identifier.
 */
using System;

namespace WELSAVEL.JCMediaDevice
{
    public class JCMediaDeviceCamera
    {
        public String cameraName;
        public String cameraId;
    }
}
