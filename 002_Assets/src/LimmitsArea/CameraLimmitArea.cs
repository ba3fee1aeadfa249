/*
 * Locks the camera into a box area the first time something enters this trigger, raising walls at
 * its edges and starting the linked progress components. An async loop then eases the walls toward
 * the camera-view edges until the duration ends, all progress stops, or the scene is cancelled,
 * and then releases the camera, walls and progress.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using GARMERO;
using UnityEngine;

public class CameraLimmitArea : MonoBehaviour
{
    public float LimitDuration = 5f;
    public float LimitSmooth = 0.05f;
    public BoxCollider NewCameraRange;
    private bool isEnter;

    public BoxCollider LeftWall;
    public BoxCollider RightWall;

    private bool isCancle;
    public float RemainingTime;
    public List<GameObject> Progresses;
    private List<IProgress> _progresses;
    private int setwalk;

    private void Awake()
    {
        LeftWall.gameObject.SetActive(false);
        RightWall.gameObject.SetActive(false);
        _progresses = Progresses.Select(p => p.GetComponent<IProgress>()).ToList();
    }

    private void OnTriggerEnter(Collider other)
    {
        // One-shot: later trigger entries are ignored, so the area locks only once.
        if (isEnter)
        {
            return;
        }

        Limit();
        isEnter = true;
    }

    public void Limit()
    {
        LogicSingleton<Logic_Camera>.Instance.FocosArea(NewCameraRange, LimitSmooth);
        LeftWall.gameObject.SetActive(true);
        RightWall.gameObject.SetActive(true);
        foreach (var p in _progresses)
        {
            p.StartProgress(LimitDuration);
        }

        // Runs the countdown without awaiting it, so Limit returns at once.
        Timing().Forget();
    }

    public void CancleLimit()
    {
        LogicSingleton<Logic_Camera>.Instance.ClearFocos();
        LeftWall.gameObject.SetActive(false);
        RightWall.gameObject.SetActive(false);
        foreach (var p in _progresses)
        {
            p.StopProgress();
        }
    }

    private async UniTask Timing()
    {
        float beginTime = Time.time;
        while (Time.time - beginTime < LimitDuration && !isCancle &&
               GlobalCancel.GetNotCancle(GlobalCancel.TockenType.NowScene))
        {
            // Updated each frame; for example, a duration of 5 after 2 seconds gives 3.
            RemainingTime = LimitDuration - (Time.time - beginTime);
            SetWall(NewCameraRange.transform.position, LogicSingleton<Logic_Camera>.Instance.GetCameraViewSize());

            // The loop also ends as soon as no progress is still running; with an empty Progresses
            // list it ends on the first pass.
            bool timingOver = true;
            foreach (var p in _progresses)
            {
                if (p.IsProgressing())
                {
                    timingOver = false;
                    break;
                }
            }

            if (timingOver)
            {
                break;
            }

            await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
        }

        CancleLimit();
    }

    private void OnDrawGizmos()
    {
        if (!Application.isPlaying)
        {
            return;
        }

        // Uses the collider's size rather than the camera view to place the drawn edges.
        Vector2 wall = SetWall(NewCameraRange.transform.position, NewCameraRange.size);

        var pos = transform.position;

        Gizmos.color = Color.white;
        Gizmos.DrawLine(new Vector3(wall.x, pos.y + 10, pos.z), new Vector3(wall.x, pos.y - 10, pos.z));
        Gizmos.DrawLine(new Vector3(wall.y, pos.y + 10, pos.z), new Vector3(wall.y, pos.y - 10, pos.z));
    }

    private Vector2 SetWall(Vector3 center, Vector2 size)
    {
        // Walls ease toward the edges rather than jumping: with t = 0.8 * deltaTime, about 0.013
        // at 60 fps, each frame closes roughly 1.3% of the gap. Returns left in x and right in y.
        float left = center.x - size.x / 2f;
        LeftWall.transform.position = new Vector3(
            Mathf.Lerp(LeftWall.transform.position.x, left, 0.8f * Time.deltaTime), LeftWall.transform.position.y,
            LeftWall.transform.position.z);

        float right = center.x + size.x / 2;
        RightWall.transform.position = new Vector3(
            Mathf.Lerp(RightWall.transform.position.x, right, 0.8f * Time.deltaTime), RightWall.transform.position.y,
            RightWall.transform.position.z);
        return new Vector2(left, right);
    }
}
