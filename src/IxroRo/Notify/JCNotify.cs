/*
 * Wraps each SDK notification in one envelope whose notifyType says which single sub-notification
 * field is filled. The first create overload routes by the prefix of the notification name and
 * hands the name and JSON to the matching domain class, which does its own parsing. The second
 * overload wraps a numbered media-engine event. Unrecognised names become Other, with the name,
 * cookie and raw JSON kept on the envelope.
 */
using Juphoon.Mtc;

namespace WELSAVEL.IxroRo.Notify
{
    class JCNotify
    {
        internal JCNotifyType notifyType;
        /// <summary>
        /// Copied from the callback in every name-based branch. Media events leave it at 0.
        /// </summary>
        internal int cookie;
        /// <summary>
        /// name and json are stored on the envelope only for Acv (name only) and Other. Every other
        /// branch passes them to its sub-notification instead.
        /// </summary>
        internal string name;
        internal string json;
        internal JCCliNotify cliNotify;
        internal JCCallNotify callNotify;
        internal JCConfNotify confNotify;
        internal JCConf2Notify conf2Notify;
        internal JCStorageNotify storageNotify;
        internal JCGroupNotify groupNotify;
        internal JCMessageNotify messageNotify;
        internal JCAccountNotify accountNotify;
        internal JCCallCenterNotify callCenterNotify;
        internal JCFsNotify fsNotify;
        internal JCMediaNotify mediaNotify;

        /// <summary>
        /// Never returns null, because every branch, including the fallback, builds a new envelope.
        /// name must be non-null, since StartsWith is called on it.
        /// </summary>
        internal static JCNotify create(string name, int cookie, string json)
        {
            JCNotify notify = null;
            if (name.StartsWith("MtcCli") == true)
            {
                notify = new JCNotify();
                notify.notifyType = JCNotifyType.Cli;
                notify.cookie = cookie;
                notify.cliNotify = new JCCliNotify(name, json);
            }
            else if (name.StartsWith("MtcCall") == true)
            {
				notify = new JCNotify();
                notify.notifyType = JCNotifyType.Call;
                notify.cookie = cookie;
                notify.callNotify = new JCCallNotify(name, json);
            }
            else if (name.StartsWith("MtcConf2") == true || name.StartsWith("MtcSgw") == true)
            {
				// This test has to come before the MtcConf test below, because every MtcConf2 name
				// also starts with MtcConf. Swapping the two would route these notices to
				// JCConfNotify.
				notify = new JCNotify();
                notify.notifyType = JCNotifyType.Conf2;
                notify.cookie = cookie;
                notify.conf2Notify = new JCConf2Notify(name, json);
            }
            else if (name.StartsWith("MtcConf") == true)
            {
				notify = new JCNotify();
                notify.notifyType = JCNotifyType.Conf;
                notify.cookie = cookie;
                notify.confNotify = new JCConfNotify(name, json);
            }
            else if (name.StartsWith("MtcIm") == true)
            {
				notify = new JCNotify();
                notify.notifyType = JCNotifyType.Message;
                notify.cookie = cookie;
                notify.messageNotify = new JCMessageNotify(name, json);
            }
            else if (name.StartsWith("MtcFs2") == true)
            {
				// Tested ahead of MtcFs for the same reason: the MtcFs prefix would also match
				// every MtcFs2 name.
				notify = new JCNotify();
                notify.notifyType = JCNotifyType.Storage;
                notify.cookie = cookie;
                notify.storageNotify = new JCStorageNotify(name, json);
            }
            else if (name.StartsWith("MtcGroup") == true)
            {
				notify = new JCNotify();
                notify.notifyType = JCNotifyType.Group;
                notify.cookie = cookie;
                notify.groupNotify = new JCGroupNotify(name, json);
            }
            else if (name.StartsWith("MtcBuddy") == true || name.StartsWith(MtcUe.MtcUeCreateOkNotification.Substring(0, 5)) == true)
            {
				// Besides MtcBuddy, the prefix used here is the first five characters of the MtcUe
				// create-ok constant. Any name sharing that start that was not caught earlier is
				// treated as an account notice.
				notify = new JCNotify();
                notify.notifyType = JCNotifyType.Account;
                notify.cookie = cookie;
                notify.accountNotify = new JCAccountNotify(name, json);
            }
            else if (name.StartsWith("MtcFs") == true)
            {
				notify = new JCNotify();
                notify.notifyType = JCNotifyType.Fs;
                notify.cookie = cookie;
                notify.fsNotify = new JCFsNotify(name, json);
            }
            else if (name.StartsWith("MtcCc") == true)
            {
				notify = new JCNotify();
                notify.notifyType = JCNotifyType.CallCenter;
                notify.cookie = cookie;
                notify.callCenterNotify = new JCCallCenterNotify(name, json);
            }
            else if (name.StartsWith("MtcAcv") == true)
            {
                // Acv notices keep only the name; the JSON is discarded.
                notify = new JCNotify();
                notify.notifyType = JCNotifyType.Acv;
                notify.cookie = cookie;
                notify.name = name;
            }
            else
            {
                // The fallback keeps both the raw name and the JSON, so notices that no domain
                // class handles can still be inspected.
                notify = new JCNotify();
                notify.notifyType = JCNotifyType.Other;
                notify.name = name;
                notify.cookie = cookie;
                notify.json = json;
            }
            return notify;
        }

        /// <summary>
        /// Media events have no name or cookie, so those fields stay null and 0, which is what
        /// ToString then shows.
        /// </summary>
        internal static JCNotify create(int eventId, string json)
        {
            JCNotify notify = new JCNotify();
            notify.notifyType = JCNotifyType.Media;
            notify.mediaNotify = new JCMediaNotify(eventId, json);
            return notify;
        }

        /// <summary>
        /// Prints only the envelope fields, not the contents of the sub-notification.
        /// </summary>
        public override string ToString()
        {
            return string.Format("notifyType=>{0}, cookie=>{1}, name=>{2}, json=>{3}", notifyType, cookie, name, json);
        }
    }
}
