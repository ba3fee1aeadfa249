/*
 * Relays injected OnRogueWaveBegin messages to plain Action listeners. OnEnterScene opens the
 * subscription, and each message invokes every listener with the payload dropped. OnQuitScene
 * disposes the subscription and clears all listeners, so callers must subscribe again in each
 * scene.
 */
using System;

using GARMERO;
using GARMERO.UI;
using UnityEngine;
using MessagePipe;
using VContainer;


[CreateAssetMenu(fileName = "EventManager", menuName = "GameMain/Manager/EventManager",
    order = 1)]
public class EventManager : ManagerBase<EventManager>
{
    [Inject]
    private ISubscriber<OnRogueWaveBegin> OnRogueBegin;

    private IDisposable _rogueDispos;
    
    
    private Action OnRogueBeginEvent;
    

    public override void OnEnterScene()
    {
       base.OnEnterScene();
       _rogueDispos= OnRogueBegin.Subscribe(TriggerRogueWaveBegin);       
    }

    public override void OnQuitScene()
    {
        base.OnQuitScene();
        // Disposal needs OnEnterScene to have run first in this scene.
        _rogueDispos.Dispose();
        OnRogueBeginEvent = null;
    }

    public void SubRogueWaveBegin(Action action)
    {
        OnRogueBeginEvent += action;
    }

    public void UnSubRogueWaveBegin(Action action)
    {
        OnRogueBeginEvent -= action;
    }

    private void TriggerRogueWaveBegin(OnRogueWaveBegin onRogueWaveBegin)
    {
        OnRogueBeginEvent?.Invoke();
    }
}
