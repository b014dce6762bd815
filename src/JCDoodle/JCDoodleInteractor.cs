/*
 * Callback contract through which received doodle actions are delivered to an implementer.
 */
namespace WELSAVEL.JCDoodle
{
    public interface JCDoodleInteractor
    {
        void onDoodleReceived(JCDoodleAction doodleAction);
    }
}
