/*
 * Declares one payload class for each kind of conference control command, plus the public half of
 * the partial DortaLiaCommandInfo. When built from a received message, the info object fills the
 * payload matching its Type and leaves the other Command* fields null. Mute and all-mute commands
 * share the JCCommandMute payload.
 */
using System;
using System.Collections.Generic;
using WELSAVEL.IxroRo.Notify;
using Juphoon.Mtc;
using WELSAVEL.IxroRo;
using WELSAVEL.MtcSdk;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace WELSAVEL.DortaLia
{
    public class JCCommandLock
    {
        public bool Lock;
    }
    public class JCCommandChangeChairman
    {
        public string PreviousChairmanUserId;
        public string CurrentChairmanUserId;
    }
    public class JCCommandMute
    {
        public class Memeber
        {
            public string UserId;
            public bool IsMute;
        }
        /// <summary>
        /// Members holds per-user mute states for a member mute command, while AllMute is the
        /// conference-wide flag. The received-command constructor fills only the one that matches
        /// the type.
        /// </summary>
        public List<Memeber> Members;
        public bool AllMute;
        /// <summary>
        /// The received-command constructor sets Result true for mute and all-mute commands.
        /// </summary>
        public bool Result;
    }
    public class JCCommandDelay
    {
        public int Duration;//推迟时长,单位为秒
    }
    public class JCCommandFocus
    {
        /// <summary>
        /// These hold the user ids whose focus was turned on and off. Either list is null rather
        /// than empty when no member falls into it.
        /// </summary>
        public List<string> FocusParticipantUserId;
        public List<string> CancelFocusParticipantUserId;
    }
    public class JCCommandHandUp
    {
        /// <summary>
        /// These split hand-raise and hand-lower user ids; an unused list stays null.
        /// </summary>
        public List<string> HandUpParticipantUserId;
        public List<string> CancelHandUpParticipantUserId;
    }
    public class JCCommandChangeRole
    {
        public bool Result;
        /// <summary>
        /// This holds the role of the last member in the received list, applied to every id in
        /// ParticipantUserId.
        /// </summary>
        public DortaLiaParticipantType Type;
        public List<string> ParticipantUserId;
        /// <summary>
        /// Reason holds one of the three static codes below. The received-command constructor never
        /// assigns it, so there it stays at ReasonNone, 0.
        /// </summary>
        public int Reason;

        public readonly  static int ReasonNone = 0;
        public readonly static int ReasonOutnumberVideoMemberCount = 1;
        public readonly static int ReasonOutnumberAudioMemberCount = 2;
    }

    /// <summary>
    /// 会议控制信息
    /// </summary>
    public partial class DortaLiaCommandInfo
    {
        public DortaLiaCommandInfoType Type;
        public string OperatorUserId;

        public JCCommandLock CommandLock;
        public JCCommandMute CommandMute;
        public JCCommandChangeChairman CommandChangeChairman;
        public JCCommandDelay CommandDelay;
        public JCCommandFocus CommandFocus;
        public JCCommandHandUp CommandHandUp;
        public JCCommandChangeRole CommandChangeRole;

        /// <summary>
        /// The public constructor leaves Type at its enum default and every payload null. The
        /// populated form comes from the internal constructor that takes a received command.
        /// </summary>
        public DortaLiaCommandInfo()
        {
        }
    }
}
