/*
 * Skill asset that makes the holder leap along a Bezier arc past its target and grab the target if
 * it comes within CatchDistance. Movement is disabled first. Then, each Update frame, the position
 * follows the curve for Duration seconds. The loop stops early on the holder's death or on a
 * catch, and cancellation ends it at the Yield. In this code, movement is re-enabled only on a
 * catch.
 */
using System.Threading;
using Cysharp.Threading.Tasks;
using BelmeLix;
using UnityEngine;
using GARMERO.GameProgress;

[CreateAssetMenu(fileName = "ZombieJumpAttack_Skill",menuName = "Skill/ZombieJumpAttack_Skill",order = 1)]
public class ZombieJumpAttack_Skill:SkillData
{
    public SoundData JumpSound;
    public BuffData BuffData;
    public float CatchDistance=0.8f;

    public float JumpHeight = 2f;
    
    public string CatchAnimation;

    public override async UniTask UseSkill(CancellationToken cancellationToken,HolderData holderData)
    {
        var walkAble = holderData.Holder.GetInterface<IWalkAble>();
        var target = holderData.Holder.GetInterface<IHaveTarget>();
        var AnimationPlayer = holderData.Holder.GetInterface<IPlayAnimation>();
        var flipAble = holderData.Holder.GetInterface<IFlipAble>();
        var dieAble = holderData.Holder.GetInterface<IDieAble>();
        walkAble.EnableMovement(ControllerState.Disable);
        AnimationPlayer.PlayAnimation("jumpup");
        var Self = holderData.Holder.transform;
        // Tgt is cached so the catch check follows the target's live position, while end stays
        // fixed at launch.
        var Tgt = target.GetTarget().transform;
        var aimLayerMask = holderData.Holder.ToolCombat().GetAttackLayerMask();
        JumpSound.PlaySound(Self.position);
        
        float time = Time.time;
        Vector3 start=Self.position;
        Vector3 end=target.GetTarget().transform.position;
        var dir=(end-start).normalized;
        //命中偏移
        end=end+dir*3;
        
        // Mathf.Sign returns 1 for zero, so a purely vertical direction faces +1.
        flipAble.SetFace((int)Mathf.Sign(dir.x));
        // The control point is the point at 0.5 between start and end, raised by JumpHeight.
        Vector3 height =MyTools.GetBetweenPoint(start, end, 0.5f)+new Vector3(0,JumpHeight,0);
        while (Time.time - time < Duration&& !dieAble.IsDie)
        {
            // t runs from 0 to 1 over Duration; with Duration 1, 0.25 s elapsed gives t = 0.25. If
            // Duration is 0, the loop never runs.
            float t=(Time.time - time) / Duration;
            Self.position = MyMath.GetBezierPoint_MidHight(t, start, height, end);

            // A catch also needs the target's layer to be in the holder's attack mask.
            if (Setting<Game25DSetting>.Instance.GetDistance_ExludeY(Self.position, Tgt.position)<CatchDistance&&MyTools.IsInLayerMask(aimLayerMask,Tgt.gameObject.layer))
            {
                AnimationPlayer.PlayAnimation(CatchAnimation);
                // The z offset falls within -0.2 to 0.2, so grabbing units are not stacked
                // exactly.
                walkAble.SetPosition(new Vector3(Tgt.position.x,Tgt.position.y,Tgt.position.z+UnityEngine.Random.Range(-0.1f,0.1f)*2));
                target.GetTarget().AddBuff(BuffData);
                walkAble.EnableMovement();
                break;
            }
            await UniTask.Yield(PlayerLoopTiming.Update,cancellationToken);
        }
        await UniTask.CompletedTask;
    }

    
}
