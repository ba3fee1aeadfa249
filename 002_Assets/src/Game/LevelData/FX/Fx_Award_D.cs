/*
 * Plays an award effect for one item. After the base FxData setup, it writes the item's name,
 * wrapped in swing tags, into a child TextMeshPro and puts the item's sprite on a named child
 * SpriteRenderer. Then, over Duration, it moves the instance toward the screen centre while
 * growing it. It stops early if the Fx cancellation group is cancelled.
 */
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using TMPro;
using static MyTools;

[CreateAssetMenu(
    fileName = "FX_Award_D",
    menuName = "GameMain/Fx/FX_Award_D",
    order = 1
)]
public class Fx_Award_D : FxData
{
    public ItemData ItemData;
    public string AwardSpriteTranName = "ItemSprite";

    protected override async UniTask BeginFx(
        GameObject fxInstance,
        Vector3 dir,
        Vector3? pos
    )
    {
        await base.BeginFx(fxInstance, dir, pos);
        // FindDeep searches by name, so the prefab needs a child named "Text" that has a
        // TextMeshPro.
        fxInstance.transform.FindDeep("Text").GetComponent<TextMeshPro>().text =
            $"<swing>{ItemData.ItemName}</swing>";
        fxInstance
            .transform.FindDeep(AwardSpriteTranName)
            .GetComponent<SpriteRenderer>()
            .sprite = ItemData.ItemSprite;

        // The screen centre is placed 3 units beyond the near clip plane, so the converted world
        // point lies in front of the camera.
        Vector3 centerPos = new(
            Screen.width / 2,
            Screen.height / 2,
            Camera.main.nearClipPlane + 3f
        );
        Vector3 center = Camera.main.ScreenToWorldPoint(centerPos);
        Vector3 beginpos = fxInstance.transform.position;
        float beginTime = Time.time;
        float endTime = Duration + beginTime;
        while (Time.time < endTime && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.Fx))
        {
            // ease runs from 0 to 1 across Duration; with Duration 2, one second in gives 0.5. If
            // Duration is 0, endTime equals beginTime and the loop never runs.
            float ease = (Time.time - beginTime) / Duration;
            fxInstance.transform.position = Vector3.Lerp(beginpos, center, ease);

            // Scale starts at one and adds Ease.easeOutBack evaluated between 0 and 3 at the
            // current ease.
            fxInstance.transform.localScale =
                Vector3.one + (Vector3.one * Ease.easeOutBack(0, 3, ease));
            await UniTask.Yield(
                PlayerLoopTiming.Update,
                GlobalCancel.GetTocken(GlobalCancel.TockenType.Fx)
            );
        }
        // Waits one fixed update after the loop before the effect counts as finished.
        await UniTask.WaitForFixedUpdate();
    }
}
