/*
 * Declares the start and exit hooks of a level.
 */
namespace GARMERO.FSM
{
    public interface ILevel
    {
        void Start();

        void Exit();
    }
}
