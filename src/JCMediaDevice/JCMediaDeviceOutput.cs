/*
 * Same shape as the input holder: an output name string plus id string.
 */
using System;

namespace WELSAVEL.JCMediaDevice
{
    public class JCMediaDeviceOutput
    {
        public String outputName;
        public String outputId;
    }
}
