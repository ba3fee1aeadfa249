/*
 * Async scene loading and unloading through UniTask, plus a separate progress query.
 */
using Cysharp.Threading.Tasks;

public interface ILoadScene
{
    UniTask Load();
    UniTask UnLoad();
}

public interface ILoadSceneProgress
{
    float GetProgress();
}
