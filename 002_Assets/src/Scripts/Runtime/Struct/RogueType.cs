/*
 * Enum of rogue upgrade kinds; members use Chinese identifiers as written.
 */
using Cysharp.Threading.Tasks;

public enum RogueType
{
    射击速度,
    枪容量,
    卡牌数量,
    减少植物消耗阳光,
    增加移动速度,
    视野增加,
    概率闪避,
    增加射击伤害,
    增加近战伤害, 
    经验增加
}
