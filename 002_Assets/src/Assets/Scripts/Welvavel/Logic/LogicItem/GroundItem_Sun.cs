/*
 * Pooled sun pickup that, when shown, first rises at speed units per second for waitTime seconds.
 * It then checks the player's x distance and the SunHand skill. If both pass, it flies to one unit
 * above the player, publishes an add-item event with its item data and plays a sound. In every
 * case it returns to the pool afterward.
 */
using Cysharp.Threading.Tasks;
using MessagePipe;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using VContainer;

public class GroundItem_Sun : Logic
{
    public SoundData SunSound;
    public float waitTime = 3;

    public float speed = 1;
    public float playerGetDistance = 10;

    [Inject]
    private IPublisher<OnAddItemToEvent> addToPlayerSomeThing;

    protected override void OnShow()
    {
        base.OnShow();
        Wait().Forget();
    }

    private async UniTask Wait()
    {
        var begintime = Time.time;
        // With the defaults of 3 seconds at speed 1, the sun rises 3 units before deciding.
        while (Time.time - begintime < waitTime)

        {
            transform.position += Vector3.up * Time.deltaTime * speed;
            await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken());
        }

        float normalize = 0;
        Vector3 start = transform.position;
        Vector3 end = Logic_Player.GO.transform.position + Vector3.up;
        // Distance is measured from where the sun ended its rise, along x only.
        if (Mathf.Abs(start.x - end.x) < playerGetDistance && Logic_Player.Instance.IsOpenHandSunSkill())
        {
            while (normalize < 1)
            {
                end = Logic_Player.GO.transform.position + Vector3.up;
                // Eased progress between the fixed start and the player's current position.
                transform.position = Vector3.Lerp(start, end, MyTools.Ease.easeInQuart(0, 1, normalize)); //easeInQuart
                // Grows by frame time alone, so this flight lasts about one second whatever speed
                // is.
                normalize += Time.deltaTime;
                await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken());
            }

            transform.position = end;
           
           addToPlayerSomeThing.Publish(new OnAddItemToEvent(gameObject.GetInterface<IActiveItemData>().ActiveData,
                Logic_Player.GO));
           SunSound.PlaySound();
        }

        // A sun that fails the check is removed here without being collected.
        BackToPool();
    }
}
