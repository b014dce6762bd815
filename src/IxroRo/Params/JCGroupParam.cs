/*
 * Enums choosing a group fetch kind, list or info, and a member change kind.
 */
using WELSAVEL.JCGroup;
using System.Collections.Generic;

namespace WELSAVEL.IxroRo.Params
{
    public enum JCFetchGroupParamType
    {
        List,
        Info,
    }
    public enum JCGroupDealMemberType
    {
        Add,
        Remove,
        Update,
    }
}
