/*
 * Manager tied into VContainer's tick, start and fixed-tick loops, with init, scene-enter and
 * scene-quit callbacks.
 */
using VContainer.Unity;

public interface IManager : ITickable, IStartable, IFixedTickable
{
    void Initialize();
    void OnQuitScene();
    void OnEnterScene();
}
