/*
 * Keeps a pooled shadow object under a unit's body and swaps it for a water effect while the unit
 * stands in water. Show gathers the death, body-point and facing interfaces, spawns the shadow and
 * a water trigger, and starts two timing actions: one runs SetShadowFollow to place the shadow by
 * raycast, the other plays the swimming effect on a cooldown. The water enter and exit callbacks
 * set isInWater and manage the stay-in-water effect, and ShowShadow decides which of the two is
 * visible. Hide returns every spawned object to its pool, and death stops the shadow from
 * following.
 */
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.Pool;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 阴影组件，用于显示角色影子，并支持影子跟随、水面浮动等功能
/// </summary>
[RequireComponent(typeof(UnitBodyPoint))]
public class UnitShadow : UnitBase, IShadow, IUnitMini, IInterface
{
    
    [SerializeField] private ShadowData shadowData; // 影子配置数据
    
    private Transform bodyBottom; // 身体底部位置
    private bool stopFollow; // 是否停止跟随
    
    private GameObject shadowObj; // 影子游戏对象
    private IFaceAble _faceAble; // 面朝方向接口
    
    private Vector3 newScale; // 新的缩放值
    private IDieAble _iDieAble; // 死亡接口
    private ITriggerObj waterTrigger; // 水面触发器
    private GameObject inwaterFx; // 水下特效对象
    
    private bool isInWater; // 是否在水中
    private float nextWaterfxTime; // 下一次水特效播放时间

    /// <summary>
    /// 进入水中时触发的事件
    /// </summary>
    public UnityEvent OnInWaterAction;
    /// <summary>
    /// 离开水中时触发的事件
    /// </summary>
    public UnityEvent OnExitWaterAction;

    private IMovement[] _movements;
    /// <summary>
    /// Handles of the two timing actions; their kill callbacks reset them to 0, which Resume reads
    /// as the cue to create new ones.
    /// </summary>
    private int _timerSpawnInwaterFx;
    private int _timerSetShadowFollow;
    
    
    public override void Show()
    {
        // The object must provide IDieAble, because the OnDie subscription below uses _iDieAble
        // without a null check.
        if (gameObject.TryGetInterface(out IDieAble dieAble))
        {
            _iDieAble = dieAble;    
        }

        if (gameObject.TryGetInterface(out IBodyPoint bodyPoint))
        {
            bodyBottom = bodyPoint.GetBodyPoint(BodyPointType.Bottom);
        }
        else
        {
            // Without a body point, the shadow ray starts from the unit's own pivot.
            bodyBottom = gameObject.transform;
        }
        
        if (gameObject.TryGetInterface(out IFaceAble faceAble))
        {
            _faceAble = faceAble;
        }
        
        
        shadowObj = shadowData.SpawnShadow(name, gameObject);
        // Parenting to the unit makes the shadow go inactive whenever the unit is deactivated.
        shadowObj.transform.SetParent(transform);
        // Both flags are reset because a pooled unit can come back after dying or while still
        // marked as in water.
        stopFollow = false;
        isInWater = false;
        _iDieAble.OnDie += CloseShadowAction;
        
        // The trigger starts at the body bottom; SetShadowFollow later keeps it on the unit's own
        // position.
        waterTrigger = shadowData.waterTriggerData.CreateTrigger(bodyBottom.position, 1, null, null,gameObject.name + ":waterTrigger");

        ShowShadow(true);
        waterTrigger.SubTriggerCallBack(OnInWater);
        waterTrigger.SubExitTriggerCallBack(OnExitWater);
        
        // Shadow placement and swim effects run from these timing actions; their kill callbacks
        // zero the stored handles.
        _timerSetShadowFollow = TimeLineManager.AddTimingAction(10000f, null,SetShadowFollow,_timerSetShadowFollowKill);
        _timerSpawnInwaterFx = TimeLineManager.AddTimingAction(10000f, null,SpawnInwaterFx,_timerSpawnInwaterFxKill);
    }

    /// <summary>
    /// 重置影子生成水面特效的定时器
    /// </summary>
    private void _timerSpawnInwaterFxKill()
    {
        _timerSpawnInwaterFx = 0;
    }

    /// <summary>
    /// 重置影子跟随的定时器
    /// </summary>
    private void _timerSetShadowFollowKill()
    {
        _timerSetShadowFollow = 0;
    }

    public override void Hide()
    {
        // Timers are stopped before the objects they move are returned to pools.
        TimeLineManager.KillTimingAction(_timerSetShadowFollow);
        TimeLineManager.KillTimingAction(_timerSpawnInwaterFx);
        
        // Deactivates the shadow, the water effect and the trigger before they go back to their
        // pools.
        ShowShadow(false);
        isInWater = false;
        _iDieAble.OnDie -= CloseShadowAction;
        
        waterTrigger.UnSubTriggerCallBack(OnInWater);
        waterTrigger.UnSubExitTriggerCallBack(OnExitWater);
        
        if (inwaterFx != null)
        {
            ObjectPoolManager.Instance.BackToPool(inwaterFx);
            inwaterFx = null;
        }
        
        shadowData.BackToPool(shadowObj);
        shadowData.waterTriggerData.BackToPool(waterTrigger);
        shadowObj = null;
        waterTrigger = null;
        inwaterFx = null;
    }

    public override void Pause()
    {
        // Only the timers stop here; the shadow and trigger stay spawned so that Resume can show
        // them again.
        TimeLineManager.KillTimingAction(_timerSetShadowFollow);
        TimeLineManager.KillTimingAction(_timerSpawnInwaterFx);
        base.Pause();
        ShowShadow(false);
    }

    public override void Resume()
    {
        // Only the follow handle is checked, and both timing actions are recreated together once
        // its kill callback has set it to 0.
        if (_timerSetShadowFollow == 0)
        {
            _timerSetShadowFollow = TimeLineManager.AddTimingAction(10000f, null,SetShadowFollow,_timerSetShadowFollowKill , false , 0.1f);
            _timerSpawnInwaterFx = TimeLineManager.AddTimingAction(10000f, null,SpawnInwaterFx,_timerSpawnInwaterFxKill,false , 0.1f);
        }

        
        base.Resume();
        ShowShadow(true);
    }


    /// <summary>
    /// 关闭影子（角色死亡时调用）
    /// </summary>
    private void CloseShadowAction(DamageInfo damageInfo)
    {
        // stopFollow stays true until the next Show, so the shadow is no longer moved after death.
        stopFollow = true;
        ShowShadow(false);
    }

    /// <summary>
    /// 进入水面回调
    /// </summary>
    private void OnInWater(GameObject water)
    {
        // The splash plays on every entry, even when an effect object already exists.
        shadowData.FallWaterFx.PlayFx(transform.position);
        // An existing stay-in-water effect is reused, so repeated entries do not spawn duplicates.
        if (inwaterFx == null)
        {
            inwaterFx = GameEntry.ObjectPoolManager.SpawnObject(shadowData.StayInWaterPrefab, transform.position);
            inwaterFx.transform.localScale = Vector3.one * shadowData.inWaterFxWidthScale;
            inwaterFx.transform.SetParent(transform);
        }
        OnInWaterAction?.Invoke();
        Debug_M.Log("进入水");
        // Setting the flag does not swap the visuals by itself; the swap appears the next time
        // ShowShadow runs, for example from SetShadowFollow after a ray hit.
        isInWater = true;
    }
    
    /// <summary>
    /// 离开水面回调
    /// </summary>
    private void OnExitWater(GameObject water)
    {
        shadowData.FallWaterFx.PlayFx(transform.position); 
        if (inwaterFx != null)
        {
            ObjectPoolManager.Instance.BackToPool(inwaterFx);
            inwaterFx = null;
        }
        Debug_M.Log("离开水");
        OnExitWaterAction?.Invoke();
        isInWater = false;
    }

    /// <summary>
    /// 生成水面游泳特效
    /// </summary>
    private void SpawnInwaterFx(TimeAction timeAction)
    {
        // Unity's overloaded bool check also treats a destroyed effect object as absent.
        if (!inwaterFx)
        {
            return;
        }
        if (inwaterFx == null)
        {
            return;
        }
        // With SwimInWaterFxCd of 0.5 and a play at Time.time 3.0, the next swim effect can play
        // only once Time.time passes 3.5.
        if (Time.time > nextWaterfxTime)
        {
            shadowData.SwimInWaterFx.PlayFx(inwaterFx.transform.position);
            nextWaterfxTime = Time.time + shadowData.SwimInWaterFxCd;
        }
    }

    /// <summary>
    /// 设置影子跟随位置
    /// </summary>
    private void SetShadowFollow(TimeAction timeAction)
    {
        if (stopFollow)
        {
            return;
        }

        if (shadowObj == null)
        {
            return;
        }

        // On a hit, the shadow sits at the hit point; on a miss, the shadow is hidden.
        if (shadowData.RayData.Shoot3DGetNear(bodyBottom.position, out RayHitData hitInfo))
        {
            // FlipCenter is scaled by the facing value: with FlipCenter (0.2, 0, 0) and GetFace()
            // returning -1, the offset is (-0.2, 0, 0).
            Vector3 newPos = hitInfo.HitPoint + (shadowData.FlipCenter * _faceAble.GetFace());
            
            // The trigger follows the unit's own position, not the ray hit point.
            waterTrigger.GetGameObject().transform.position = transform.position;
            shadowObj.transform.position = newPos;
            // Showing again here restores the shadow after an earlier miss and applies the
            // in-water swap.
            ShowShadow(true);
            if (inwaterFx != null)
            {
                // Only the x part of the effect offset is mirrored with facing; y and z are used
                // as given.
                inwaterFx.transform.position = newPos + new Vector3(shadowData.inWaterFxOffsetPos.x * _faceAble.GetFace(), shadowData.inWaterFxOffsetPos.y, shadowData.inWaterFxOffsetPos.z);
            }
        }
        else
        {
            ShowShadow(false);
        }
    }

    /// <summary>
    /// The last requested visibility; the water trigger's active state follows it even when no
    /// shadow object exists.
    /// </summary>
    private bool openShadow = true;
    
    /// <summary>
    /// 影子切换
    /// </summary>
    /// <param name="isShow">是否显示影子</param>
    public void ShowShadow(bool isShow)
    {
        openShadow = isShow;
        if (shadowObj != null)
        {
            if (openShadow)
            {
                // In water, the shadow is replaced by the stay-in-water effect, if one exists.
                if (isInWater)
                {
                    shadowObj.SetActive(false);
                    if (inwaterFx != null)
                    {
                        inwaterFx.SetActive(true);
                    }
                }
                else
                {
                    // Out of water, only the shadow is enabled, because OnExitWater has already
                    // returned the water effect to its pool.
                    shadowObj.SetActive(true);
                }
            }
            else
            {
                shadowObj.SetActive(false);
                if (inwaterFx != null)
                {
                    inwaterFx.SetActive(false);
                }
            }
        }
        // The null-conditional calls let this run before Show creates the trigger and after Hide
        // clears it.
        waterTrigger?.GetGameObject()?.SetActive(openShadow);
    }

    public void UnitMiniOpen()
    {
        ShowShadow(true);
    }

    public void UnitMiniClose()
    {
        ShowShadow(false);
    }
}
