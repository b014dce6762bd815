namespace WELSAVEL.DortaLia
{
    public enum JCCookieType
    {
        None = -1,
        COOKIE_TYPE_CONFERENCE_MUTEALL = 0,                   ///*!< mute all.*/
        COOKIE_TYPE_CONFERENCE_UNMUTEALL = 1,                ///*!< unmute all.*/
        COOKIE_TYPE_CONFERENCE_MUTE = 2,                    ///*!< mute participant.*/
        COOKIE_TYPE_CONFERENCE_UNMUTE = 3,                   ///*!< unmute participant.*/
        COOKIE_TYPE_CONFERENCE_IMPORTCANDIDATES = 4 ///*!< import candidates.*/
    }
}
