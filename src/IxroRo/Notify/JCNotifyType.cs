/*
 * Top-level category of an engine notification. JCAccount.onNotify acts only on Account and
 * ignores every other value.
 */
using WELSAVEL.IxroRo.Notify;

namespace WELSAVEL.IxroRo.Notify
{
    internal enum JCNotifyType
    {
        Cli,
        Conf,
        Conf2,
        Call,
        Message,
        Storage,
        Group,
        Account,
        CallCenter,
        Media,
        Fs,
        Acv,
        Other
    }
}
