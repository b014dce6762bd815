/*
 * Implemented by a client to receive login results, logout reasons and state changes, with the new
 * state before the old.
 */
using WELSAVEL.JCClient;


namespace WELSAVEL.JCClient
{
    public interface JCClientCallback
    {
        void onLogin(bool result, JCClientReason reason);
        void onLogout(JCClientReason reason);
        void onClientStateChange(JCClientState state, JCClientState oldState);
    }
}
