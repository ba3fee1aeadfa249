/*
 * Declares ISceneExit, a hook with no arguments for leaving a scene.
 */
namespace GARMERO.GameProgress
{
    public interface ISceneExit : IInterface
    {
        void OnSceneExit();
    }
}
