/*
 * Pushes a point lying strictly inside a rectangle on the XY plane, centred on resetCenter, out
 * past one edge by resetStep. Points on or outside the edges are returned unchanged, and z is
 * never changed.
 */
using UnityEngine;

public class UtilityCamera
{
    /// <summary>
    /// 获取Pos在Rect中的最近的上下左右点
    /// </summary>
    /// <param name="basepos"></param>
    /// <returns></returns>
    public static Vector3 ClampPos(Vector3 basepos, Vector2 minSize, Vector3 resetCenter, float resetStep)
    {
        float minX = resetCenter.x - minSize.x / 2;
        float maxX = resetCenter.x + minSize.x / 2;
        float minY = resetCenter.y - minSize.y / 2;
        float maxY = resetCenter.y + minSize.y / 2;

        Vector3 newPos = basepos;
        Vector3 direction = (basepos - resetCenter).normalized;
        if (basepos.x > minX && basepos.x < maxX && basepos.y > minY && basepos.y < maxY)
        {
            // The axis is chosen by the larger distance to either edge: with centre 0, size (10,4)
            // and pos (1,1), distanceX is 6 and distanceY is 3, so x moves.
            float distanceX = Mathf.Max(Mathf.Abs(basepos.x - minX), Mathf.Abs(basepos.x - maxX));
            float distanceY = Mathf.Max(Mathf.Abs(basepos.y - minY), Mathf.Abs(basepos.y - maxY));

            if (distanceX > distanceY)
            {
                // The side follows the sign of the offset from the centre, so the example with
                // step 1 gives x = 6; a point exactly at the centre has zero direction and goes to
                // the min side.
                newPos.x = direction.x > 0 ? maxX + resetStep : minX - resetStep;
            }
            else
            {
                newPos.y = direction.y > 0 ? maxY + resetStep : minY - resetStep;
            }
        }
        return newPos;
    }
}
