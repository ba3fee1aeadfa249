/*
 * Declares a pair of calls to show and to hide an object.
 */
namespace GARMERO
{
    public interface IShowHide
    {
        void Show();
    
        void Hide();
    }
}
