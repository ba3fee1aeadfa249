/*
 * Holds the parameters of one camera shake as an asset made from the editor's Create menu: type,
 * count, strength, rotation, distance, speed, decay, UI modifier and time-scale use. Shake hands
 * the asset itself to the camera logic singleton, which reads these fields to run the shake.
 */
using GameMain;
using GARMERO.GameProgress;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;


namespace GARMERO
{
    [CreateAssetMenu(fileName = "CameraShakeData", menuName = "GARMEROFrame/Camera/CameraShakeData", order = 1)]
    public class CameraShakeData : ScriptDataBase
    {
        // 震動類型
        [SerializeField] public ShakeType ShakeType;

        // 震動次數
        [SerializeField] public int NumberOfShakes = 2;

        // 震動力道
        [SerializeField] public Vector3 ShakeAmount = Vector3.one;

        // 震動旋轉時旋轉角度
        [SerializeField] public Vector3 RotationAmount = Vector3.one;

        // 震動偏移距離
        [SerializeField] public float Distance = 0.1f;

        // 震動速度
        [SerializeField] public float Speed = 50f;

        // 震動衰減
        [SerializeField] public float Decay = 0.2f;

        // UI震動參數調整(優先級最高)
        [SerializeField] public float UiShakeModifier = 1f;

        // 是否受TimeScale影響
        [SerializeField] public bool MultiplyByTimeScale = true;


        /// <summary>
        /// The optional position is passed through unchanged, including null when omitted, along
        /// with this asset as the source of every shake setting.
        /// </summary>
        public void Shake(Vector3? pos = null)
        {
            LogicSingleton<Logic_Camera>.Instance.ShakeCamera(this, pos);
        }
    }
}
