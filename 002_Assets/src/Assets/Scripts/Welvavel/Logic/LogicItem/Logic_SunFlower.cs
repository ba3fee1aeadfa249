/*
 * Flower that spawns suns in bursts. OnShow schedules BeginSpawn after a random delay taken from
 * SpawnIntervel. Each burst plays the spawn animation, schedules SpawnAmount suns 0.1 seconds
 * apart, returns to idle after 0.4 seconds, and schedules the next burst. The id of each new burst
 * action replaces _timeActionID, so OnHide can kill the pending one.
 */
using GARMERO.Item;
using Spine.Unity;
using UnityEngine;

public class Logic_SunFlower : Logic_Flower
{
    private SkeletonAnimation _skeletonAnimation;

    public ItemData SpawnedItem;
    public Transform SpawnPos;
    /// <summary>
    /// x and y are the lower and upper bounds, in seconds, of the random delay between bursts.
    /// </summary>
    public Vector2 SpawnIntervel;

    public int SpawnAmount = 10;
    
    

    public string idleAnim;
    public string spawnSunAnim;
    
    /// <summary>
    /// Id of the pending BeginSpawn action, overwritten every cycle.
    /// </summary>
    private int _timeActionID;

    private void Awake()
    {
        _skeletonAnimation = transform.GetComponentInChildren<SkeletonAnimation>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        _timeActionID = TimeLineManager.AddTimingAction(Random.Range(SpawnIntervel.x, SpawnIntervel.y), BeginSpawn, null,
            null, false, Random.Range(SpawnIntervel.x, SpawnIntervel.y)); 
    }

    protected override void OnHide()
    {
        base.OnHide();
        TimeLineManager.KillTimingAction(_timeActionID);
    }

    private void BeginSpawn(TimeAction timeAction)
    {
        _skeletonAnimation.AnimationName = spawnSunAnim;
        for (int i = 0; i < SpawnAmount; i++)
        {
            // With SpawnAmount 10, suns appear at 0, 0.1, and so on up to 0.9 seconds.
            TimeLineManager.AddTimingAction(0.1f*i, SpawnSun);
        }
        // Idle resumes at 0.4 seconds even while later suns of the same burst are still spawning.
        TimeLineManager.AddTimingAction(0.4f, PlayerIdleAnimation);
        
        _timeActionID = TimeLineManager.AddTimingAction(Random.Range(SpawnIntervel.x, SpawnIntervel.y), BeginSpawn, null,
            null, false, Random.Range(SpawnIntervel.x, SpawnIntervel.y));
        
    }
    private void SpawnSun(TimeAction timeAction)
    {
        var go = SpawnedItem.CreateGroundItem(SpawnPos.position);
        // The spawned item must carry a Logic_BoomBase; the flower is passed as the source of the
        // boom.
        go.GetComponent_C<Logic_BoomBase>(null).BeginBoom(gameObject);
        // Items without ISortingOrder skip the layer refresh.
        go.GetInterface<ISortingOrder>()?.FreshLayer();

    }

    private void PlayerIdleAnimation(TimeAction timeAction)
    {
        _skeletonAnimation.AnimationName = idleAnim;
    }
}
