// Example: create the client and the media device, log in, create the meeting channel, and on login
// start a meeting, printing what the callbacks report. Usage: Meeting [user] [password] [meeting].
using System;
using System.Collections.Generic;
using System.Windows;
using WELSAVEL.DortaLia;
using WELSAVEL.JCClient;
using WELSAVEL.JCMediaDevice;

namespace WelsavelExample
{
    /// <summary>
    /// Program is passed as the callback object to JCClient.create, JCMediaDevice.create and
    /// DortaLia.Create, so every client, media and meeting event arrives at this one instance and
    /// is printed by its handlers.
    /// </summary>
    class Program : JCClientCallback, JCMediaDeviceCallback, DortaLiaCallback
    {
        /// <summary>
        /// These three are set in Main. The media device is built from the client, and the meeting
        /// channel from both, so they must be created in that order.
        /// </summary>
        private JCClient _client;
        private JCMediaDevice _media;
        private DortaLia _meeting;
        /// <summary>
        /// The meeting number to start after a successful login. It comes from the third argument,
        /// or "1000" when there is none.
        /// </summary>
        private string _number;

        /// <summary>
        /// WPF requires the thread that creates an Application to be single-threaded apartment.
        /// Without this attribute the Application constructor below throws
        /// InvalidOperationException.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application app = new Application();
            Program program = new Program();
            // Arguments are positional: "Meeting bob pw 2000" logs in as bob with password pw and
            // starts meeting 2000, while "Meeting bob" uses bob, "secret" and "1000".
            program._number = args.Length > 2 ? args[2] : "1000";
            program._client = JCClient.create(app, "your-app-key", program, null);
            program._media = JCMediaDevice.create(program._client, program);
            // This only starts the login. Its outcome arrives later through onLogin, which calls
            // _meeting.Start, so _meeting has to be assigned by the time that result comes in.
            program._client.login(args.Length > 0 ? args[0] : "alice", args.Length > 1 ? args[1] : "secret");
            // the meeting channel is created for a client that is logging in, not inside its callbacks
            program._meeting = DortaLia.Create(program._client, program._media, program);
            // Run blocks in the WPF message loop, so Main does not return and the process keeps
            // running while the callbacks print.
            app.Run();
        }

        /// <summary>
        /// Writes the label and then the values, all separated by spaces. For example,
        /// print("onLogin", true, reason) gives "onLogin True " followed by the reason's text. With
        /// no values the line ends in a trailing space.
        /// </summary>
        private static void print(string what, params object[] values)
        {
            Console.WriteLine(what + " " + string.Join(" ", values));
        }

        /// <summary>
        /// A failed login is only printed. On success the meeting numbered _number is started, and
        /// this is the one place where the example enters a meeting.
        /// </summary>
        public void onLogin(bool result, JCClientReason reason)
        {
            print("onLogin", result, reason);
            if (result)
            {
                _meeting.Start(_number, true, null);
            }
        }

        public void onLogout(JCClientReason reason) { print("onLogout", reason); }
        /// <summary>
        /// Prints the old state before the new one, the reverse of the parameter order;
        /// onConferenceStateChange does the same.
        /// </summary>
        public void onClientStateChange(JCClientState state, JCClientState oldState) { print("onClientStateChange", oldState, state); }

        public void onCameraUpdate() { print("onCameraUpdate"); }
        public void onAudioOutputTypeChange(string audioOutputType) { print("onAudioOutputTypeChange", audioOutputType); }
        public void onAudioInputTypeChange(string audioInputType) { print("onAudioInputTypeChange", audioInputType); }
        public void onEventHandler(int eventId, string json) { print("onEventHandler", eventId, json); }

        public void onConferenceStateChange(int state, int oldState) { print("onConferenceStateChange", oldState, state); }
        /// <summary>
        /// Only the operation id, result and reason are printed; the meeting info and the member
        /// list are not read.
        /// </summary>
        public void onQueryGoingConfResult(int operationId, bool result, int reason, DortaLiaInfo confInfo, List<DortaLiaParticipant> memberList) { print("onQueryGoingConfResult", operationId, result, reason); }
        public void onConferenceJoin(bool result, int reason) { print("onConferenceJoin", result, reason); }
        public void onConferenceLeave(int reason) { print("onConferenceLeave", reason); }
        /// <summary>
        /// Participant events print only the participant's UserId.
        /// </summary>
        public void onConferenceParticipantJoin(DortaLiaParticipant participant) { print("onConferenceParticipantJoin", participant.UserId); }
        public void onConferenceParticipantLeft(DortaLiaParticipant participant) { print("onConferenceParticipantLeft", participant.UserId); }
        public void onConferenceParticipantUpdate(DortaLiaParticipant participant, DortaLiaParticipantChangedParam changedParam) { print("onConferenceParticipantUpdate", participant.UserId); }
        /// <summary>
        /// Volume and network updates for participants print nothing.
        /// </summary>
        public void onConferenceParticipantVolumeChanged(List<DortaLiaParticipant> memberList) { }
        public void onConferenceParticipantNetChanged(List<DortaLiaParticipant> memberList) { }
        /// <summary>
        /// Prints how many candidates were added and removed, not which ones.
        /// </summary>
        public void onConferenceCandidatesChanged(List<string> add, List<string> remove) { print("onConferenceCandidatesChanged", add.Count, remove.Count); }
        public void onImportCandidatesResult(int operationId, bool succ, DortaLiaReason reason) { print("onImportCandidatesResult", operationId, succ, reason); }
        public void onInviteResult(int operationId, bool succ, int reason) { print("onInviteResult", operationId, succ, reason); }
        public void onInviteReceived(DortaLiaInfo confInfo, DortaLiaParticipant inviter, DortaLiaInviteInfo userInfo) { print("onInviteReceived", inviter.UserId); }
        public void onCommandReceivedResult(DortaLiaCommandInfo commandInfo) { print("onCommandReceivedResult", commandInfo.Type); }
        public void onLockResult(int operationId, bool succ, int reason) { print("onLockResult", operationId, succ, reason); }
        public void onChangeChairmanResult(int operationId, bool succ, int reason) { print("onChangeChairmanResult", operationId, succ, reason); }
        public void onUpdateParticipantExpandInfoResult(int operationId, bool succ, int reason) { print("onUpdateParticipantExpandInfoResult", operationId, succ, reason); }
        public void onDelayResult(int operationId, bool succ, int reason) { print("onDelayResult", operationId, succ, reason); }
        public void onExportParticipantsLogResult(int operationId, bool succ, List<DortaLiaParticipantLog> logs) { print("onExportParticipantsLogResult", operationId, succ); }
        public void onMessageReceive(string type, string content, string fromUserId) { print("onMessageReceive", type, content, fromUserId); }
        public void onReserveResult(int operationId, bool succ, int reason, DortaLiaReserveInfo reserveInfo) { print("onReserveResult", operationId, succ, reason); }
        public void onCancelReserveResult(int operationId, bool succ, int reason) { print("onCancelReserveResult", operationId, succ, reason); }
        public void onEditReserveResult(int operationId, bool succ, int reason) { print("onEditReserveResult", operationId, succ, reason); }
        public void onReserveConfStart(DortaLiaReserveInfo reserveInfo) { print("onReserveConfStart"); }
        public void onRefreshReservedConfResult(int operationId, bool succ, int reason, long lastUpdateTime, List<DortaLiaReserveInfo> add, List<DortaLiaReserveInfo> update, List<string> remove) { print("onRefreshReservedConfResult", operationId, succ, reason); }
        public void onQueryReservedConfResult(int operationId, bool result, int reason, DortaLiaQueryConfResult confResult) { print("onQueryReservedConfResult", operationId, result, reason); }
        public void onQuerySingleConfResult(int operationId, bool result, int reason, DortaLiaReserveInfo reserveInfo) { print("onQuerySingleConfResult", operationId, result, reason); }
        public void onReserveConfStateChanged(DortaLiaReserveInfo reserveInfo, DortaLiaReserveInfoChangeType changeType) { print("onReserveConfStateChanged", changeType); }
        public void onInviteSipUserResult(int operationId, bool result, int reason) { print("onInviteSipUserResult", operationId, result, reason); }
    }
}
