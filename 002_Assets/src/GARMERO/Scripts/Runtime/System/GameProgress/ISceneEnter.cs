/*
 * Declares a hook that receives the SceneType of a scene being entered.
 */
using GARMERO.Factory;

namespace GARMERO.GameProgress
{
    public interface ISceneEnter : IInterface
    {
        void OnSceneEnter(SceneType sceneType);
    }
}
