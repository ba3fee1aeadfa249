/*
 * Measures distance on the ground plane with the z difference stretched by a scale factor.
 */
using UnityEngine;
using UnityEngine.Serialization;

static public class Game25DTool
{
    public static float GetDistance25D(Vector3 selfPos_, Vector3 targetPos_, float Scale = 1.414f,
        bool ignorY = true)
    {
        var targetPuint = targetPos_;
        var thisPoint = selfPos_;
        if (ignorY)
        {
            targetPuint = new Vector3(targetPos_.x, 0, targetPos_.z);
            thisPoint = new Vector3(selfPos_.x, 0, selfPos_.z);
        }

        // With dx 3, dz 2 and the default scale: sqrt(9 + 2.828²) ≈ 4.12.
        return Mathf.Sqrt(Mathf.Pow(targetPuint.x - thisPoint.x, 2) +
                          Mathf.Pow((targetPuint.z - thisPoint.z) * Scale, 2));
    }
}
