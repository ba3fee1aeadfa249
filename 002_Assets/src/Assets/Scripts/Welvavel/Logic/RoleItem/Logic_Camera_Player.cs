/*
 * Moves this object along x each frame from the input manager's screen movement, scaled by frame
 * time and moveSpeed. The result is clamped to [minX, maxX], and y and z are kept. The object is
 * set up and shown on scene enter and hidden on scene exit. In the editor, a gizmo outlines the
 * allowed x range.
 */
using GARMERO.Combat;
using GARMERO.GameProgress;
using GARMERO.UI;
using UnityEngine;
using VContainer;

public class Logic_Camera_Player : Logic,ISceneEnter,ISceneExit
{
    [Header("移动范围设置")]
    public float minX = -5f;       // 最小x坐标
    public float maxX = 5f;        // 最大x坐标
    public float moveSpeed = 5f;   // 移动速度
    private int finger;
    public void OnSceneEnter(SceneType sceneType)
    {
        Init();
        Show();

    }

    public void OnSceneExit()
    {
        Hide();

    }


    private void Update()
    {

       
        // Example: screenMove.x 2, frame time 0.02 and moveSpeed 5 move 0.2 units, then the clamp
        // holds the value inside the range.
        Vector2 screenMove = ManagerBase<InputManager>.Instance.GetScreenMove();
        // 计算新的来源点位置
        float newX = this.transform.position.x+ screenMove.x* Time.deltaTime*moveSpeed;
        
        // 限制x坐标在设定的范围内
        newX = Mathf.Clamp(newX, minX, maxX);
        
        // 更新来源点位置
        this.transform.position = new Vector3(newX, this.transform.position.y, this.transform.position.z);

    }
    
// 可视化设置的范围
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        // Box spans from minX to maxX and one unit above and below the current y, at the current
        // z.
        Vector3 leftTop = new Vector3(minX, this.transform.position.y+1, this.transform.position.z);
        Vector3 rightTop = new Vector3(maxX, this.transform.position.y+1, this.transform.position.z);
        Vector3 leftBottom = new Vector3(minX, this.transform.position.y-1, this.transform.position.z);
        Vector3 rightBottom = new Vector3(maxX, this.transform.position.y-1, this.transform.position.z);

        Gizmos.DrawLine(leftTop, rightTop);
        Gizmos.DrawLine(rightTop, rightBottom);
        Gizmos.DrawLine(rightBottom, leftBottom);
        Gizmos.DrawLine(leftBottom, leftTop);
    }
}
