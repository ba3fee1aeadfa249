/*
 * Camera contract: follow a target, add to the view, return the visible size, and raise an update
 * event.
 */
using System;
using UnityEngine;

public interface ICamera
{
    event Action OnCameraUpdate;

    void SetFollow(GameObject target);

    void AddView(float view);

    // 返回摄像机可视范围
    Vector2 GetCameraViewSize();
}
