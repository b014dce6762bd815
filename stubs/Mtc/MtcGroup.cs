// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcGroup, written from the callers in src/.
// It holds only the members that src/ calls.
using System;

namespace Juphoon.Mtc
{
    public static partial class MtcGroup
    {
        public static readonly string MtcGroupChangedNotification = "MtcGroupChangedNotification";
        public static readonly string MtcGroupCreateDidFailNotification = "MtcGroupCreateDidFailNotification";
        public static readonly string MtcGroupCreateOkNotification = "MtcGroupCreateOkNotification";
        public static readonly string MtcGroupDisplayNameKey = "MtcGroupDisplayNameKey";
        public static readonly string MtcGroupGetPropertiesDidFailNotification = "MtcGroupGetPropertiesDidFailNotification";
        public static readonly string MtcGroupGetPropertiesOkNotification = "MtcGroupGetPropertiesOkNotification";
        public static readonly string MtcGroupListToAddKey = "MtcGroupListToAddKey";
        public static readonly string MtcGroupListToRemoveKey = "MtcGroupListToRemoveKey";
        public static readonly string MtcGroupListToUpdateKey = "MtcGroupListToUpdateKey";
        public static readonly string MtcGroupPropControlKey = "MtcGroupPropControlKey";
        public static readonly string MtcGroupPropNameKey = "MtcGroupPropNameKey";
        public static readonly string MtcGroupReasonCodeKey = "MtcGroupReasonCodeKey";
        public static readonly string MtcGroupReasonDetailKey = "MtcGroupReasonDetailKey";
        public static readonly string MtcGroupRefreshDidFailNotification = "MtcGroupRefreshDidFailNotification";
        public static readonly string MtcGroupRefreshOkNotification = "MtcGroupRefreshOkNotification";
        public static readonly string MtcGroupRelationTypeKey = "MtcGroupRelationTypeKey";
        public static readonly string MtcGroupRemoveDidFailNotification = "MtcGroupRemoveDidFailNotification";
        public static readonly string MtcGroupRemoveOkNotification = "MtcGroupRemoveOkNotification";
        public static readonly string MtcGroupRemoveRelationDidFailNotification = "MtcGroupRemoveRelationDidFailNotification";
        public static readonly string MtcGroupRemoveRelationOkNotification = "MtcGroupRemoveRelationOkNotification";
        public static readonly string MtcGroupRidKey = "MtcGroupRidKey";
        public static readonly string MtcGroupRidTypeKey = "MtcGroupRidTypeKey";
        public static readonly string MtcGroupSetPropertiesDidFailNotification = "MtcGroupSetPropertiesDidFailNotification";
        public static readonly string MtcGroupSetPropertiesOkNotification = "MtcGroupSetPropertiesOkNotification";
        public static readonly string MtcGroupSetRelationsDidFailNotification = "MtcGroupSetRelationsDidFailNotification";
        public static readonly string MtcGroupSetRelationsOkNotification = "MtcGroupSetRelationsOkNotification";
        public static readonly string MtcGroupTagKey = "MtcGroupTagKey";
        public static readonly string MtcGroupUserUriKey = "MtcGroupUserUriKey";

        public static int Mtc_GroupCreate(uint p1, int p2, string p3, string p4, string p5)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_GroupGetProperties(uint p1, string p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_GroupRefresh(uint p1, string p2, long p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_GroupRemove(uint p1, string p2)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_GroupRemoveRelation(uint p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_GroupSetProperties(uint p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_GroupSetRelations(uint p1, string p2, string p3)
        {
            return Mtc.ZOK;
        }

        public static int Mtc_GroupUpdateRelation(uint p1, string p2, uint p3, string p4, string p5, string p6)
        {
            return Mtc.ZOK;
        }
    }
}
