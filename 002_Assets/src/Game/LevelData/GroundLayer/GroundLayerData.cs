/*
 * Editor-created asset with settings for one ground layer: two ray settings for finding and
 * testing ground, a ground prefab, spawn and walk bounds, and string values for the four walls and
 * the ground. It has no logic.
 */
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(
    fileName = "GroundLayerData",
    menuName = "GameMain/GroundLayer/GroundLayerData",
    order = 1
)]
public class GroundLayerData : ScriptDataBase
{
    public RayData FindGroundRay;
    public RayData GroundJudgeIsNullRay;
    public GameObject GroundPrefab;

    public Vector3 PlayerSpawnPoint;
    public float WalkHeight;
    public float MapWidth;
    public string UpWall; //上
    public string DownWall; //下
    public string LeftWall; //左
    public string RightWall; //右
    public string Ground;

    public Vector2 WalkZRange;
}
