/*
 * Client login lifecycle states, from NotInit and Idle through logging in and out, plus two states
 * for reconnection; the default 0 is NotInit.
 */
namespace WELSAVEL.JCClient
{
    public enum JCClientState
    {
        /**
         *  NotInit
         */
        NotInit = 0,

        /**
         *  Idle
         */
        Idle = 1,

        /**
         *  Logining
         */
        Logining = 2,

        /**
         *  Logined
         */
        Logined = 3,

        /**
         *  Logouting
         */
        Logouting = 4,

        /**
         *  ReConnecting
         */
        Reconnecting = 5,

        /**
         *  Reconnect ok
         */
        ReconnectOk = 6,
    };
}
