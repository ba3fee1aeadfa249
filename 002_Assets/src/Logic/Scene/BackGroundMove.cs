/*
 * Each frame, once the camera logic singleton exists, sets this object's x to xCurve evaluated at
 * the camera's x and keeps its own y and z. Execution order 200 runs it after scripts with lower
 * order values.
 */
using UnityEngine;

[DefaultExecutionOrder(200)]
public class BackGroundMove : MonoBehaviour
{
    public bool openY = true,openZ=true;
    public AnimationCurve xCurve,yCurve,zCurve;

    private Vector3 newPosition;
    private void Update()
    {
        if (LogicSingleton<Logic_Camera>.Instance != null)
            OrderBackGroundMove();
    }

    private void OrderBackGroundMove()
    {
        if (LogicSingleton<Logic_Camera>.Instance == null) return;
        Vector3 camerPos = LogicSingleton<Logic_Camera>.Instance.transform.position;
        float newXpos = xCurve.Evaluate(camerPos.x);
        newPosition.Set(newXpos, transform.position.y, transform.position.z);
        transform.position = newPosition;
    }
}
