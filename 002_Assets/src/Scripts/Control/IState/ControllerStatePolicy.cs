/*
 * Both methods scan a dictionary keyed by priority for the largest key. One returns that entry's
 * state and the other returns the key itself.
 */
using System.Collections.Generic;

public class ControllerStatePolicy<T>
{
    public static T HighestLevelState(Dictionary<int, T> stateLevels)
    {
        int topPriority = int.MinValue;
        T topState = default;

        foreach (var stateLevel in stateLevels)
        {
            // The comparison is strict, so an empty dictionary, or one holding only int.MinValue,
            // returns default.
            if (stateLevel.Key > topPriority)
            {
                topPriority = stateLevel.Key;
                topState = stateLevel.Value;
            }
        }

        return topState;
    }
}

public class ControllerLevelPolicy<T>
{
    public static int HighestLevel(Dictionary<int, T> stateLevels)
    {
        int topPriority = int.MinValue;

        foreach (var stateLevel in stateLevels)
        {
            if (stateLevel.Key > topPriority)
            {
                topPriority = stateLevel.Key;
            }
        }

        // An empty dictionary returns int.MinValue.
        return topPriority;
    }
}
