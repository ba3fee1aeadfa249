using System.Collections.Generic;

public class ControllerStatePolicy<T>
{
    public static T HighestLevelState(Dictionary<int, T> stateLevels)
    {
        int topPriority = int.MinValue;
        T topState = default;

        foreach (var VARIABLE in stateLevels)
        {
            if (VARIABLE.Key > topPriority)
            {
                topPriority = VARIABLE.Key;
                topState = VARIABLE.Value;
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

        foreach (var VARIABLE in stateLevels)
        {
            if (VARIABLE.Key > topPriority)
            {
                topPriority = VARIABLE.Key;
            }
        }

        return topPriority;
    }
}
