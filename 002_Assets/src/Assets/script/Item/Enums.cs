using System;
using UnityEngine;

public enum GameState
{
    /// <summary>
    /// 开始
    /// </summary>
    Begin,
    /// <summary>
    /// 构建
    /// </summary>
    Build,
    /// <summary>
    /// 注入
    /// </summary>
    Inject,
    /// <summary>
    /// 进入场景
    /// </summary>
    EnterScene,
    /// <summary>
    /// 运行
    /// </summary>
    Running,
    /// <summary>
    /// 退出场景
    /// </summary>
    QuitScene,
    /// <summary>
    /// 退出游戏
    /// </summary>
    ExitGame,
    /// <summary>
    /// 暂停
    /// </summary>
    Pause,
    /// <summary>
    /// 加载
    /// </summary>
    Load,

}
/// <summary>
/// 各种动画类型
/// </summary>
public enum AnimationType
{
    None, //没有播放
    Play, //直接播放
    Float, //执行一次恢复1f，比如执行一个射击的动画
    Trigger, //按Name播放单个动画为1f，播放该动画 Name = False 播放另一个动画 里面触发器结束后变成1f
    Bool, //将该动画值设置成 name =false/true 长期保持
}

/// <summary>
/// 一些状态Buff
/// </summary>
public enum BuffType
{
    /// <summary>
    /// 发疯 怪物射速提升
    /// </summary>
    Buff_Angry,
    /// <summary>
    /// 不可控制
    /// </summary>
    Buff_CantInput,
    /// <summary>
    /// 不可移动
    /// </summary>
    Buff_CantMove,
    /// <summary>
    /// 玩家被针对锁定
    /// </summary>
    Buff_PlayerBeCatched,
    /// <summary>
    /// 玩家死亡 帧同步死亡失败 走这个动画 fm_lost
    /// </summary>
    Buff_PlayerDie,
    /// <summary>
    /// 玩家受伤严重
    /// </summary>
    Buff_PlayerWound,
    /// <summary>
    /// 本体对象针对玩家 类似于天使板块 2-1
    /// </summary>
    Buff_TargetIsPlayer,
    Buff_TargetIsPlayerForever,
}

/// <summary>
/// 碰撞体类型
/// </summary>
public enum ColliderType
{
    UseDefault,//默认
    Circle,//圆形碰撞体,
    Box,//方形碰撞
    Polygon,//多边形碰撞
}

/// <summary>
/// 身体部位
/// </summary>
public enum BodyPointType
{
    AimPoint, //瞄准点
    ShootPoint, //发射点
    RightWeaponPos, //武器右偏移位置
    MeleePoint, //肉搏点
    HoldPos, //手持位置
    Tou, //头点
    Top, //上身点
    Mid, //中身点
    Bottom, //短柄武器
    ArmorPoint, //护甲点
    TranformDamage, //传递伤害的点
    ReloadPoint, //换弹地板位置
    Eye, //瞄准点
    Body, //身体
    DecPoint, //贴花的位置

    None,//无点
    FlowerPoint,//花点
}

/// <summary>
/// 掉落物条件
/// </summary>
[Flags]
public enum DropCondition
{
    None = 0, // 无条件(总是掉落)
    SelfFullHealth = 1 << 0, // 满血掉落
    EquiperIsDie = 1 << 1 // 死亡时掉落
}

/// <summary>
/// 按钮类型
/// </summary>
public enum ButtonType
{
    Fire, // 射击
    Jump, // 跳跃
    Pick, // 拾取
    Rush, // 冲刺
    Reload, // 换弹
    Melee, //肉搏
    Canle, // 取消
    AimFire,
    None, // 无
    Aim, // 瞄准
    UseFlower, // 使用花
}
