/*
 * Declares switching to another level and an exit hook for the game's main object.
 */
namespace GARMERO.FSM
{
    public interface IGameMain
    {
        void ChangeLevel(ILevel level);

        void OnExit();
    }
}
