/*
 * Turns broadcast OnListenEvent messages into this unit's OnListen event. Show subscribes through
 * the injected MessagePipe subscriber and Hide disposes the subscription. In between, only sounds
 * from other objects on layers this unit can attack are passed on.
 */
using System;
using MessagePipe;
using UnityEngine;
using VContainer;

/// <summary>
/// 听觉：收到 SoundManager 广播的声音(OnListenEvent)，发声者是可攻击的阵营时告诉 AI(AI_Action_Listen)
/// </summary>
public class UnitListen : UnitBase, IListenAble
{
    public event Action<OnListenEvent> OnListen;

    [Inject] private ISubscriber<OnListenEvent> _onListenEvent;

    private IDisposable _disposable;

    public override void Show()
    {
        _disposable = _onListenEvent.Subscribe(Listen);
    }

    public override void Hide()
    {
        _disposable?.Dispose();
        // Clearing the handle makes a second Hide call harmless.
        _disposable = null;
    }

    private void Listen(OnListenEvent listenEvent)
    {
        if (listenEvent.Speaker == null || listenEvent.Speaker == gameObject)
        {
            return;
        }

        if (MyTools.IsInLayerMask(gameObject.ToolCombat().GetAttackLayerMask(), listenEvent.Speaker.layer))
        {
            OnListen?.Invoke(listenEvent);
        }
    }
}
