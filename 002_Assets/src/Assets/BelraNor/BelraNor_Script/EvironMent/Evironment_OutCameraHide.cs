/*
 * Each frame, this turns each listed extra object on when its x lies inside the camera's visible
 * horizontal span and off otherwise. The span is the camera's width plus an offset, centred on the
 * camera's x and stretched to reach the player's x.
 */
using UnityEngine;

namespace EvironMent
{
    public class Evironment_OutCameraHide : MonoBehaviour
    {
        //最左右兩端 待處理的額外物件列表
        [SerializeField] private Transform[] ExtraPlants;

        //最左右兩端的判斷邊界
        [SerializeField] private float CameraWidthOffset;

        //單側可視長度
        private float CameraWidth;

        //玩家Tran
        private Transform playerTran;

        //最左右兩端 Player X
        private Vector2 leftRightBounds;

        void Update()
        {
            // Until both logic singletons exist, nothing is toggled, so the objects keep whatever
            // active state they last had.
            if (LogicSingleton<Logic_Player>.Instance == null)
                return;

            if (LogicSingleton<Logic_Camera>.Instance == null)
                return;

            CameraWidth =
                LogicSingleton<Logic_Camera>.Instance.Camera.GetCameraWidth() + CameraWidthOffset;

            playerTran = Logic_Player.GO.transform;

            if (playerTran != null)
            {
                // Worked example: camera x 10 and CameraWidth 20 give a span of 0 to 20; with the
                // player at x 25, the bounds become 0 to 25, so objects near the player stay
                // visible.
                leftRightBounds.Set(
                    Mathf.Min(LogicSingleton<Logic_Camera>.Instance.transform.position.x - CameraWidth / 2f,
                        playerTran.position.x),
                    Mathf.Max(LogicSingleton<Logic_Camera>.Instance.transform.position.x + CameraWidth / 2f,
                        playerTran.position.x));

                //不在左右兩端邊界 啟用基本遮蔽物
                foreach (var ep in ExtraPlants)
                {
                    // Both ends count as inside, so an object exactly on a bound is kept active.
                    if (ep.transform.position.x >= leftRightBounds.x &&
                        ep.transform.position.x <= leftRightBounds.y)
                        ep.gameObject.SetActive(true);
                    else
                        ep.gameObject.SetActive(false);
                }
            }
        }
    }
}
