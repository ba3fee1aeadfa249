/*
 * An editor-creatable ScriptDataBase asset that holds one serialized boolean, Negation, and has no
 * logic.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;



[CreateAssetMenu(
    fileName = "UnitFlipData",
    menuName = "GameMain/EntityData/UnitFlip/UnitFlipData",
    order = 1
)]
public class UnitFlipData : ScriptDataBase//初始朝左
{
    public bool Negation; //是否取反
}
