/*
 * Returns the state stored at the highest level whose state differs from the controller's default,
 * for use as a controller's state strategy.
 */
using System.Collections.Generic;

namespace GARMERO.Utility
{
    public class GetStateStrategy<T>
	{
		public static T HighestGetState(Controller<T> stateLevels)
		{
			var maxLevel = int.MinValue;
			var defaultState = stateLevels.GetDefaultState;
			EqualityComparer<T> comparer = EqualityComparer<T>.Default;
			(int level, T state)? maxLevelFind = null;
			stateLevels.Find((level, state) =>
			{
				if (level >= maxLevel && !comparer.Equals(defaultState, state))
				{
					maxLevel = level;
					maxLevelFind = (level, state);
				}

				return false;
			});
			// With no non-default entry the result is the default state. With default Open, {1:
			// Fly, 4: Locked} gives Locked.
			if (maxLevelFind == null)
				return defaultState;

			return maxLevelFind.Value.state;
		}
	}
}
