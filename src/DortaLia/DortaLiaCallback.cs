/*
 * Declares the callbacks an implementer receives for a conference: state and membership changes,
 * participant updates, invitations, commands, messages and reservations. Most request results come
 * back through their own method carrying an operationId, a success flag and a reason. The reason
 * is a plain int everywhere except onImportCandidatesResult, which passes DortaLiaReason.
 */
using System.Collections.Generic;

namespace WELSAVEL.DortaLia
{
    public interface DortaLiaCallback
    {
         /// <summary>
         /// Passes the new state first and the previous one second, so an implementer can react to
         /// the transition itself.
         /// </summary>
         void onConferenceStateChange(int state, int oldState);

         void onQueryGoingConfResult(int operationId, bool result, int reason, DortaLiaInfo confInfo, List<DortaLiaParticipant> memberList);

         void onConferenceJoin(bool result, int reason);

         void onConferenceLeave(int reason);

         void onConferenceParticipantJoin(DortaLiaParticipant participant);

         void onConferenceParticipantLeft(DortaLiaParticipant participant);

         void onConferenceParticipantUpdate(DortaLiaParticipant participant, DortaLiaParticipantChangedParam changedParam);

         void onConferenceParticipantVolumeChanged(List<DortaLiaParticipant> memberList);

         void onConferenceParticipantNetChanged(List<DortaLiaParticipant> memberList);

         /// <summary>
         /// Reports candidates as two separate string lists, one added and one removed, so an
         /// implementer keeping its own set must apply both.
         /// </summary>
         void onConferenceCandidatesChanged(List<string> add, List<string> remove);

         void onImportCandidatesResult(int operationId, bool succ, DortaLiaReason reason);

         void onInviteResult(int operationId, bool succ, int reason);

         void onInviteReceived(DortaLiaInfo confInfo, DortaLiaParticipant inviter, DortaLiaInviteInfo userInfo);

         void onCommandReceivedResult(DortaLiaCommandInfo commandInfo);

         void onLockResult(int operationId, bool succ, int reason);

         void onChangeChairmanResult(int operationId, bool succ, int reason);

         void onUpdateParticipantExpandInfoResult(int operationId,bool succ, int reason);

         void onDelayResult(int operationId, bool succ, int reason);

         /// <summary>
         /// Unlike the other result callbacks it carries no reason, only the success flag and the
         /// log list.
         /// </summary>
         void onExportParticipantsLogResult(int operationId, bool succ, List<DortaLiaParticipantLog> logs);

         void onMessageReceive(string type,string content,string fromUserId);

         void onReserveResult(int operationId, bool succ, int reason, DortaLiaReserveInfo reserveInfo);

         void onCancelReserveResult(int operationId, bool succ, int reason);

         void onEditReserveResult(int operationId, bool succ, int reason);
         
         void onReserveConfStart(DortaLiaReserveInfo reserveInfo);

         /// <summary>
         /// Returns the refresh split three ways: added and updated reservations arrive as
         /// DortaLiaReserveInfo, removed ones only as strings, plus lastUpdateTime.
         /// </summary>
         void onRefreshReservedConfResult(int operationId,
                                                  bool succ,
                                                 int reason,
                                                 long lastUpdateTime,
                                                 List<DortaLiaReserveInfo> add,
                                                 List<DortaLiaReserveInfo> update,
                                                List<string> remove);

         void onQueryReservedConfResult(int operationId,
                                                bool result,
                                                 int reason,
                                                 DortaLiaQueryConfResult confResult);
        /// <summary>
        /// Reports a single reservation directly, whereas onQueryReservedConfResult wraps its
        /// answer in DortaLiaQueryConfResult.
        /// </summary>
        void onQuerySingleConfResult(int operationId, bool result, int reason, DortaLiaReserveInfo reserveInfo);

         void onReserveConfStateChanged(DortaLiaReserveInfo reserveInfo, DortaLiaReserveInfoChangeType changeType);
        
        void onInviteSipUserResult(int operationId, bool result, int reason);
    }
}
