/*
 * Camera script asset holding the spawn pose, the range prefab with its offset and size, and
 * orthographic size values.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LogicCameraData", menuName = "GARMEROFrame/EntityData/Camera/LogicCameraData", order = 1)]
public class LogicCameraData : GARMERO.GameProgress.ScriptDataBase
{
    /// <summary>
    /// Unity does not serialize readonly fields, so this and the readonly values below keep their
    /// initializers.
    /// </summary>
    public readonly bool IsActiveRange = false; //脚本开始的时候是否开启线判定范围
    public  GameObject CameraRangePrefab; //相机中间判断范围的
    public Vector3  CameraSpawnPos; //相机生成点的位置，虽然可以通过舞台获得。。
    public Vector3  CameraSpawnEuler; //相机生成点的欧拉角
    public Vector3  RangeCenter; //相机判断范围中心的偏移
    public Vector3  RangeSize;  //相机判断范围的大小
    public float  OrthoSize = 4; //相机基础值
    public float  MaxAppendOrthoSize = 3; //相机最大值
    public readonly float  FocosSpeed = 0.1f; //相机聚焦速度
    public readonly float  MaxShakeDistance = 20f; //相机抖动
}
