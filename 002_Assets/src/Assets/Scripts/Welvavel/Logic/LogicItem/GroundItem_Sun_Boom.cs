/*
 * Sun pickup started by the boom hook rather than by OnShow; Logic_SunFlower calls BeginBoom on
 * each sun it spawns. If the player's x is within playerGetDistance and the SunHand skill is held,
 * it flies along a random Bezier arc to one unit above the player. It then publishes an add-item
 * event and plays a sound. Otherwise it rises for seven seconds. It ends by returning to the pool.
 */
using Cysharp.Threading.Tasks;
using MessagePipe;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using VContainer;

public class GroundItem_Sun_Boom : Logic_BoomBase
{
    public SoundData SunSound;

    public float speed = 1;
    public float playerGetDistance = 10;

    [Inject]
    private IPublisher<OnAddItemToEvent> addToPlayerSomeThing;

    /// <summary>
    /// Starts the flight without calling the base OnBeginBoom.
    /// </summary>
    protected override  void OnBeginBoom()
    {
        Wait().Forget();
    }

    private async UniTask Wait()
    {
        float normalize = 0;
        Vector3 start = transform.position;
        Vector3 end = Logic_Player.GO.transform.position + Vector3.up;
        // Random control point 1 to 3 units up and up to 1 unit sideways gives each sun its own
        // arc.
        Vector3 mid = start + new Vector3(Random.Range(-1f, 1f), Random.Range(1f, 3f), 0);

        // A flight lasts 1/end_speed seconds. At speed 1 that is about 0.77 to 1.43 seconds.
        float end_speed = speed * Random.Range(0.7f, 1.3f);

        if (Mathf.Abs(start.x - end.x) < playerGetDistance && Logic_Player.Instance.IsOpenHandSunSkill())
        {
            //贝塞尔曲线跳起
            while (normalize < 1)
            {
                // The target follows the player each frame while start and mid stay fixed.
                end = Logic_Player.GO.transform.position + Vector3.up;
                transform.position = MyMath.GetBezierPoint_MidHight(normalize, start, mid, end);
                normalize += Time.deltaTime*end_speed;
                await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken());
            }

            transform.position = end;
            addToPlayerSomeThing.Publish(new OnAddItemToEvent(gameObject.GetInterface<IActiveItemData>().ActiveData,
                Logic_Player.GO));
            SunSound.PlaySound();
        }
        else
        {
            // Seven seconds rising at one unit per second, independent of speed.
            var begintime = Time.time + 7 ;
            while (Time.time  <begintime)
            {
                transform.position += Vector3.up * Time.deltaTime;
                await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken());
            }
        }

        BackToPool();
    }
}
