/*
 * Plain data holder pairing a public name string with an id string, no logic.
 */
using System;

namespace WELSAVEL.JCMediaDevice
{
    public class JCMediaDeviceInput
    {
        public String inputName;
        public String inputId;
    }
}
