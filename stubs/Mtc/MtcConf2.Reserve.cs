// Stand-in for the vendor's SDK and service (Juphoon.Mtc): the meeting service's reservations.
// A reservation is the reserve info the client sent, with the fields the service adds (uuid,
// number, creator = the logged-in user, state, modify time). Its creator may edit or cancel it;
// the creator and its members see it in Refresh (added / updated / removed since a modify time)
// and Query (counts by state and one page, pages counted from 0). Unknown uuids fail.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Juphoon.Mtc
{
    public static partial class MtcConf2
    {
        /// <summary>A reservation: the reserve info as the service answers it, and when it was made.</summary>
        internal class Reservation
        {
            internal JObject info;
            internal long created;

            internal string uuid { get { return info.Value<string>(MtcConfUuidKey); } }
            internal int state { get { return info.Value<int>(MtcConfStatusKey); } }
            internal long modified { get { return info.Value<long>(MtcConfModifyTimeKey); } }
        }

        // MtcConfStatusKey values, as DortaLiaReserveInfoState reads them
        internal const int RESERVE_STATE_RESERVED = 0;
        internal const int RESERVE_STATE_STARTED = 1;
        internal const int RESERVE_STATE_CANCELED = 2;
        internal const int RESERVE_STATE_ENDED = 3;
        // MtcConfReasonKey when the number asked for is held by another reservation
        internal const int REASON_CONF_NUMBER_EXIST = 2523;

        internal static readonly List<Reservation> reservations = new List<Reservation>();
        private static long _lastNumber = 100000000;
        private static long _lastModified;

        public static int Mtc_Conf2Reserve(uint cookie, string info)
        {
            string creator = MtcUe.Mtc_UeGetUri();
            if (creator == "")
            {
                return Mtc.ZFAILED;
            }
            JObject reservation = JObject.Parse(info);
            string number = reservation.Value<string>(MtcConfOwnerConfIdKey) ?? "0";
            lock (reservations)
            {
                if (number != "0" && reservations.Exists(r => r.state != RESERVE_STATE_CANCELED && r.info.Value<string>(MtcConfIdentityKey) == number))
                {
                    Mtc.notify(MtcConf2ReserveDidFailNotification, cookie, new JObject { { "MtcConfReasonKey", REASON_CONF_NUMBER_EXIST } }.ToString());
                    return Mtc.ZOK;
                }
                reservation.Remove(MtcConfOwnerConfIdKey);
                reservation[MtcConfUuidKey] = Guid.NewGuid().ToString();
                reservation[MtcConfIdentityKey] = number == "0" ? (++_lastNumber).ToString() : number;
                reservation[MtcConfCreaterIdentityKey] = creator;
                reservation[MtcConfStatusKey] = RESERVE_STATE_RESERVED;
                Reservation added = new Reservation { info = reservation };
                modify(added, reservation);
                added.created = added.modified;
                reservations.Add(added);
                Mtc.notify(MtcConf2ReserveOkNotification, cookie, new JObject { { "confId", reservation[MtcConfIdentityKey] }, { "confUuid", added.uuid } }.ToString());
            }
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2EditReserve(uint cookie, string uuid, string info)
        {
            JObject edit = JObject.Parse(info);
            edit.Remove(MtcConfOwnerConfIdKey);
            edit.Remove(MtcConfCreaterIdentityKey);
            return changeReserve(cookie, uuid, edit, MtcConf2EditReserveOkNotification, MtcConf2EditReserveDidFailNotification);
        }

        public static int Mtc_Conf2CancelReserve(uint cookie, string uuid)
        {
            JObject cancel = new JObject { { MtcConfStatusKey, RESERVE_STATE_CANCELED } };
            return changeReserve(cookie, uuid, cancel, MtcConf2CancelReservationOkNotification, MtcConf2CancelReservationDidFailNotification);
        }

        public static int Mtc_Conf2Refresh(uint cookie, long lastUpdateTime)
        {
            List<Reservation> seen = visible();
            if (seen == null)
            {
                return Mtc.ZFAILED;
            }
            List<Reservation> changed = seen.FindAll(r => r.modified > lastUpdateTime);
            JObject answer = new JObject();
            answer["MtcConfUpdateTimeKey"] = seen.Select(r => r.modified).DefaultIfEmpty(lastUpdateTime).Max();
            answer["MtcConfAddedListKey"] = list(changed.Where(r => r.state != RESERVE_STATE_CANCELED && r.created > lastUpdateTime).Select(r => r.info));
            answer["MtcConfUpdatedListKey"] = list(changed.Where(r => r.state != RESERVE_STATE_CANCELED && r.created <= lastUpdateTime).Select(r => r.info));
            answer["MtcConfRemovedListKey"] = list(changed.Where(r => r.state == RESERVE_STATE_CANCELED).Select(r => r.uuid));
            Mtc.notify(MtcConf2RefreshOkNotification, cookie, answer.ToString());
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2Query(uint cookie, int state, int page, int count)
        {
            List<Reservation> seen = visible();
            if (seen == null)
            {
                return Mtc.ZFAILED;
            }
            JObject counts = new JObject();
            counts[MtcConfReserveCountKey] = seen.Count(r => r.state == RESERVE_STATE_RESERVED);
            counts[MtcConfStartedCountKey] = seen.Count(r => r.state == RESERVE_STATE_STARTED);
            counts[MtcConfCanceledCountKey] = seen.Count(r => r.state == RESERVE_STATE_CANCELED);
            counts[MtcConfEndedCountKey] = seen.Count(r => r.state == RESERVE_STATE_ENDED);
            JObject answer = new JObject();
            answer["MtcConfCountKey"] = counts.ToString(Formatting.None);
            answer["MtcConfListKey"] = list(seen.Where(r => state == -1 || r.state == state).Skip(page * count).Take(count).Select(r => r.info));
            Mtc.notify(MtcConf2QueryOkNotification, cookie, answer.ToString());
            return Mtc.ZOK;
        }

        public static int Mtc_Conf2QueryReserve(uint cookie, string uuid)
        {
            lock (reservations)
            {
                Reservation found = reservations.Find(r => r.uuid == uuid);
                if (found == null)
                {
                    Mtc.notify(MtcConf2QueryReservedDidFailNotification, cookie, "{}");
                }
                else
                {
                    Mtc.notify(MtcConf2QueryReservedOkNotification, cookie, new JObject { { MtcConfDetailKey, found.info.ToString(Formatting.None) } }.ToString());
                }
            }
            return Mtc.ZOK;
        }

        /// <summary>Applies a change to a reservation of the logged-in creator that is not canceled; answers ok or fail.</summary>
        private static int changeReserve(uint cookie, string uuid, JObject change, string ok, string fail)
        {
            string user = MtcUe.Mtc_UeGetUri();
            if (user == "")
            {
                return Mtc.ZFAILED;
            }
            lock (reservations)
            {
                Reservation found = reservations.Find(r => r.uuid == uuid);
                if (found == null || found.state == RESERVE_STATE_CANCELED || found.info.Value<string>(MtcConfCreaterIdentityKey) != user)
                {
                    Mtc.notify(fail, cookie, "{}");
                    return Mtc.ZOK;
                }
                modify(found, change);
                Mtc.notify(ok, cookie, "{}");
            }
            return Mtc.ZOK;
        }

        /// <summary>Merges the fields into the reservation (the start as a number) and stamps a new modify time.</summary>
        private static void modify(Reservation reservation, JObject fields)
        {
            reservation.info.Merge(fields, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            if (reservation.info[MtcConfStartKey] != null)
            {
                reservation.info[MtcConfStartKey] = reservation.info.Value<long>(MtcConfStartKey);
            }
            _lastModified = Math.Max(_lastModified + 1, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            reservation.info[MtcConfModifyTimeKey] = _lastModified;
        }

        /// <summary>The reservations the logged-in user made or is a member of; null when nobody is logged in.</summary>
        private static List<Reservation> visible()
        {
            string user = MtcUe.Mtc_UeGetUri();
            if (user == "")
            {
                return null;
            }
            lock (reservations)
            {
                return reservations.FindAll(r => r.info.Value<string>(MtcConfCreaterIdentityKey) == user
                    || r.info[MtcConfMembersListKey] is JArray members && members.Any(m => m.Value<string>(MtcConfUserIdentityKey) == user));
            }
        }

        private static string list<T>(IEnumerable<T> items)
        {
            return JArray.FromObject(items).ToString(Formatting.None);
        }
    }
}
