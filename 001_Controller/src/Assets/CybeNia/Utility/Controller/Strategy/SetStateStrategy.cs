/*
 * Passes a state and level unchanged to the given controller's SetData.
 */
namespace GARMERO.Utility
{
    public class SetStateStrategy<T>
    {
	    public static void SetNormalStateStrategy(Controller<T> data, T state, int level)
	    { 
		    data.SetData(state, level);
	    }
    }
}
