/*
 * Turns a received conference control message into a DortaLiaCommandInfo. The constructor resolves
 * the operator's user id from the message uri, then parses the optional conference and member-list
 * JSON strings. It then picks a branch by the message type and fills the single JCCommand* payload
 * that matches, setting Type to the corresponding enum value. A message type that matches no
 * branch leaves Type as None and every payload null. The static create method is a thin factory
 * over the internal constructor.
 */
using WELSAVEL.IxroRo.Notify;
using Juphoon.Mtc;
using System;
using System.Collections.Generic;
using WELSAVEL.MtcSdk;
using WELSAVEL.IxroRo;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace WELSAVEL.DortaLia
{
    /// <summary>
    /// 控制信息
    /// </summary>
    public partial class DortaLiaCommandInfo
    {
        /// <summary>
        /// 内部构造函数
        /// </summary>
        /// <param name="commandReceived"></param>
        internal DortaLiaCommandInfo(JCConf2CommandReceived commandReceived)
        {
            // Type starts as None. A JSON parse error in the two strings below is thrown before
            // any branch runs, so it leaves the result marked None.
            Type = DortaLiaCommandInfoType.None;
            // The operator id is taken before any parsing, so it is filled even when the type is
            // unrecognised or the JSON is bad.
            OperatorUserId = MtcSdk.MtcEngine.shared().userUriToUserId(commandReceived.uri);
            try {
                JObject conf = null;
                JArray memberList = null;
                // Both JSON strings are optional. An empty or null string leaves its parsed form
                // null, so each branch reads only the part that its message type carries.
                if (!string.IsNullOrEmpty(commandReceived.conference))
                { 
                    conf = JObject.Parse(commandReceived.conference); 
                }
               
                if (!string.IsNullOrEmpty(commandReceived.memberList)) 
                {
                    memberList = JArray.Parse(commandReceived.memberList); 
                }
               

                //锁定会议命令
                if (commandReceived.type == MtcConf2.MtcConfMessageTypeLockKey)
                {
                    this.Type = DortaLiaCommandInfoType.Lock;
                    this.CommandLock = new JCCommandLock();
                    // The lock flag is a number in the conference object. Its string form is
                    // parsed and only 1 counts as locked, so 0 or 2 both give false.
                    this.CommandLock.Lock = int.Parse(conf[MtcConf2.MtcConfIsLockKey].ToString()) == 1;

                }
                //会议员静音命令
                else if (commandReceived.type == MtcConf2.MtcConfMessageTypeMuteKey)
                {
                    this.Type = DortaLiaCommandInfoType.Mute;
                    this.CommandMute = new JCCommandMute();
                    this.CommandMute.Members = new List<JCCommandMute.Memeber>();
                    // Each member entry yields one Memeber, kept in list order. Its uri is
                    // converted to a user id, and its mute flag is true only when the mute key
                    // holds 1.
                    foreach (JObject member in memberList)
                    {
                        JCCommandMute.Memeber memeber = new JCCommandMute.Memeber();
                        memeber.UserId = MtcEngine.shared().userUriToUserId(member.Value<string>(MtcConf2.MtcConfUserIdentityKey));
                        memeber.IsMute = member.Value<int>(MtcConf2.MtcConfIsMemberMuteKey) == 1;
                        this.CommandMute.Members.Add(memeber);
                    }
                    // Result is set true whatever the member contents are. An empty member list
                    // produces an empty Members list, not null.
                    this.CommandMute.Result = true;
                }
                //所有人静音命令
                else if (commandReceived.type == MtcConf2.MtcConfMessageTypeAllMuteKey)
                {
                    this.Type = DortaLiaCommandInfoType.AllMute;
                    this.CommandMute = new JCCommandMute();
                    this.CommandMute.Result = true;
                    // Only AllMute is filled for this type, so Members stays null.
                    this.CommandMute.AllMute = int.Parse(conf[MtcConf2.MtcConfIsAllMuteKey].ToString()) == 1;
                }
                //变更主席命令
                else if (commandReceived.type == MtcConf2.MtcConfMessageTypeChangeChairmanKey)
                {
                    this.Type = DortaLiaCommandInfoType.ChangeChariman;
                    this.CommandChangeChairman = new JCCommandChangeChairman();
                    // A member flagged with chairman value 1 becomes the current chairman, and any
                    // other member becomes the previous chairman. If several entries fall into the
                    // same group, the last one in list order wins; for example [A:0, B:1] gives
                    // previous A and current B.
                    foreach (JObject member in memberList)
                    {
                        if (int.Parse(member[MtcConf2.MtcConfIsChairmanKey].ToString()) == 1)
                        {
                            this.CommandChangeChairman.CurrentChairmanUserId = 
                                MtcEngine.shared().userUriToUserId(member[MtcConf2.MtcConfUserIdentityKey].ToString());
                        }
                        else
                        {
                            this.CommandChangeChairman.PreviousChairmanUserId =
                                MtcEngine.shared().userUriToUserId(member[MtcConf2.MtcConfUserIdentityKey].ToString());
                        }
                    } 
                }
                //延迟提醒控制命令
                else if (commandReceived.type == MtcConf2.MtcConfMessageTypeDelayRemindKey)
                {
                    // Delay reminders carry no payload, so only Type is set and every Command*
                    // field stays null.
                    this.Type = DortaLiaCommandInfoType.DelayRemind;
                }
                //延迟会议命令
                else if (commandReceived.type == MtcConf2.MtcConfMessageTypeDelayKey)
                {
                    this.Type = DortaLiaCommandInfoType.Delay;
                    this.CommandDelay = new JCCommandDelay();
                    // The new duration is parsed as an int from the conference object's
                    // keep-duration value.
                    this.CommandDelay.Duration = int.Parse(conf[MtcConf2.MtcConfKeepDurationKey].ToString());
                }
                else if (commandReceived.type == MtcConf2.MtcConfMessageTypeFocusKey)
                {
                    this.Type = DortaLiaCommandInfoType.Focus;
                    this.CommandFocus = new JCCommandFocus(); 
                    // Members are split by the focus-enable flag: 1 adds the user id to
                    // FocusParticipantUserId, and any other value adds it to the cancel list. Each
                    // list is created only when its first id arrives, so a list with no members
                    // stays null rather than empty.
                    foreach (JObject member in memberList)
                    {
                        string userId = MtcEngine.shared().userUriToUserId(member.Value<string>(MtcConf2.MtcConfUserIdentityKey));
                        if (member.Value<int>(MtcConf2.MtcConfIsFocusEnableKey) == 1)
                        {
                            if (CommandFocus.FocusParticipantUserId == null)
                            {
                                CommandFocus.FocusParticipantUserId = new List<string>();
                            }
                            CommandFocus.FocusParticipantUserId.Add(userId);
                        }
                        else
                        {
                            if (CommandFocus.CancelFocusParticipantUserId == null)
                            {
                                CommandFocus.CancelFocusParticipantUserId = new List<string>();
                            }
                            CommandFocus.CancelFocusParticipantUserId.Add(userId);
                        }
                    }
                }
                else if (commandReceived.type == MtcConf2.MtcConfMessageTypeHandsUpKey)
                {
                    Type = DortaLiaCommandInfoType.HandUp;
                    CommandHandUp = new JCCommandHandUp();
                    // This uses the same split as focus. A hands-up flag of 1 goes to
                    // HandUpParticipantUserId and other values go to the cancel list, and an
                    // unused list stays null.
                    foreach (JObject member in memberList)
                    {
                        string userId = MtcEngine.shared().userUriToUserId(member.Value<string>(MtcConf2.MtcConfUserIdentityKey));
                        if (member.Value<int>(MtcConf2.MtcConfIsHandsUpKey) == 1)
                        {
                            if (CommandHandUp.HandUpParticipantUserId == null)
                            {
                                CommandHandUp.HandUpParticipantUserId = new List<string>();
                            }
                            CommandHandUp.HandUpParticipantUserId.Add(userId);
                        }
                        else
                        {
                            if (CommandHandUp.CancelHandUpParticipantUserId == null)
                            {
                                CommandHandUp.CancelHandUpParticipantUserId = new List<string>();
                            }
                            CommandHandUp.CancelHandUpParticipantUserId.Add(userId);
                        }
                    }
                }
                else if (commandReceived.type == MtcConf2.MtcConfMessageMemberRolesChangeKey)
                {
                    Type = DortaLiaCommandInfoType.ChangeRole;
                    CommandChangeRole = new JCCommandChangeRole();
                    CommandChangeRole.Result = true;
                    foreach (JObject member in memberList)
                    {
                        //uri
                        string userId = MtcEngine.shared().userUriToUserId(member.Value<string>(MtcConf2.MtcConfUserIdentityKey));
                        // Type is overwritten for every member, so after the loop it holds the
                        // role of the last entry. All listed ids are collected in
                        // ParticipantUserId, which stays null for an empty list. Reason is never
                        // set here, so it keeps 0, which equals ReasonNone.
                        CommandChangeRole.Type = (DortaLiaParticipantType)member.Value<int>(MtcConf2.MtcConfMemberRoleKey);

                        if (CommandChangeRole.ParticipantUserId == null)
                        {
                            CommandChangeRole.ParticipantUserId = new List<string>();
                        }
                        CommandChangeRole.ParticipantUserId.Add(userId);
                    }
                }
 
     
            }
            catch (JsonException e) {
                // JSON errors are written to the console and swallowed. The constructor still
                // returns an object holding whatever was assigned before the error.
                Console.Write(e.ToString());
            }
           
        
        }

        /// <summary>
        /// Callers use this factory in place of the internal constructor; it adds no logic of its
        /// own.
        /// </summary>
        internal static DortaLiaCommandInfo create(JCConf2CommandReceived commandReceived) 
        {
            return new DortaLiaCommandInfo(commandReceived);
           
        }
    }
}
