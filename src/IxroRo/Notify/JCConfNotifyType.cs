/*
 * Conference notification kinds. JoinOk is pinned at 0 and the rest count up from it, so
 * NetworkChange is 16.
 */
namespace WELSAVEL.IxroRo.Notify
{
    internal enum JCConfNotifyType
    {
        None = -1,
        JoinOk = 0,
        JoinFail,
        Leave,
        QueryOk,
        QueryFail,
        AddParticipant,
        RemoveParticipant,
        ParticipantChanged,
        VolumeChanged,
        ErrorEvent,
        PropChanged,
        MessageReceived,
        CancelReservationOk,
        CancelReservationFail,
        InviteReceived,
        InviteCancel,
        NetworkChange,
    }
}
