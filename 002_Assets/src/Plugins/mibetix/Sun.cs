/*
 * After a fixed three-second wait, pulls this object toward the player over about one second,
 * lerping each frame from its current position. Both waits stop with the current scene's cancel
 * token.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

public class Sun : MonoBehaviour
{
    //等待一定时间
    public float waitTime = 3;

    //全局等待
    void Start()
    {
        // Runs unawaited, so Start returns at once.
        Wait().Forget();
    }

    async UniTask Wait()
    {
        await UniTask.WaitForSeconds(3, false, PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
        float normalizea=0;
        while (normalizea <=1)
        {
            transform.position = Vector3.Lerp(transform.position,Logic_Player.GO.transform.position,normalizea);//a和b越重合，也就是越靠近，就走的越慢
            normalizea += Time.deltaTime;//也可以放入update，但是时间会减掉update走的去的事情
            await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
        }
    }
}
