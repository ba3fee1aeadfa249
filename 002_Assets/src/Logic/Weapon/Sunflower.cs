/*
 * Spawns a ground item at SpawnPos over and over, but only if the player has the SunHand skill
 * when the scene is entered. Each spawn plays the spawn animation for 0.4 seconds before going
 * back to idle. Spawning starts on scene entry and loops until the current scene's cancellation
 * token cancels it. Every wait before a spawn lasts a random number of seconds between
 * SpawnIntervel.x and SpawnIntervel.y.
 */
using System;
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.Item;
using Spine.Unity;
using UnityEngine;

public class Sunflower:MonoBehaviour,GARMERO.GameProgress.ISceneEnter
{
    public ItemData SpawnedItem;
    public Transform SpawnPos;
    public Vector2 SpawnIntervel;
    [SerializeField]
    private SkeletonAnimation _skeletonAnimation;
    public string idleAnim;
    public string spawnSunAnim;
    
    private void Awake()
    {
        // Replaces any serialized SkeletonAnimation with the first one found on this object or its
        // children.
        _skeletonAnimation = transform.GetComponentInChildren<SkeletonAnimation>();
    }

    public void OnSceneEnter(SceneType sceneType)
    {
        BeginSpawn().Forget();
    }
    
    private async UniTask BeginSpawn()
    {
        // The skill is checked only once, so gaining it later in the scene does not start
        // spawning.
        if (!RoleData.Player.ContainSkill(PlayerSkill.SunHand)) return;
        // Extra wait before the loop, so the first item takes two intervals; for example, with an
        // interval of (2, 5) it might be 3 s plus 4 s.
        await UniTask.WaitForSeconds(UnityEngine.Random.Range(SpawnIntervel.x,SpawnIntervel.y),cancellationToken:GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
        while (true)
        {
            await UniTask.WaitForSeconds(UnityEngine.Random.Range(SpawnIntervel.x,SpawnIntervel.y),cancellationToken:GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
            SpawnedItem.CreateGroundItem(SpawnPos.position);
            _skeletonAnimation.AnimationName = spawnSunAnim;
            // Holds the spawn animation for 0.4 seconds; the same scene token also cancels this
            // wait.
            await UniTask.WaitForSeconds(0.4f,cancellationToken:GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
            _skeletonAnimation.AnimationName = idleAnim;
        }
    }
}
