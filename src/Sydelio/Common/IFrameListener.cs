/*
 * Receives each MonoFrame's show, hide, pause and resume notifications, with the frame passed in.
 */
namespace Sydelio.Common
{
    // Listener of all MonoFrame
    public interface IFrameListener
    {
        void OnShown(MonoFrame frame);
        void OnHide(MonoFrame frame);
        void OnPaused(MonoFrame frame);
        void OnResumed(MonoFrame frame);
    }
}
