/*
 * Keeps one multicast Action per update type, lets callers add or remove handlers, and invokes
 * them from Tick, FixedTick and OnLateUpdate. Initialize must run before any subscription, since
 * it builds the dictionary and clears the quit flag. OnQuitGame empties the dictionary and raises
 * the flag again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "UpdateManager", menuName = "GARMEROFrame/Manager/UpdateManager", order = 1)]
public class UpdateManager : ManagerBase<UpdateManager>
{
    /// <summary>
    /// Starts true, so ticks do nothing until Initialize sets it false.
    /// </summary>
    bool quitgame = true;
    public int UpdateCount = 0;
    public enum UpdateType
    {
        UI, Game, Fixed, Late
    }

    private Dictionary<UpdateType, Action> eventDictionary;

    public void AddUpdateEvent(UpdateType updateType, Action updateEvent)
    {
        // Unknown keys are ignored, so after OnQuitGame clears the dictionary, new handlers are
        // silently dropped.
        if (eventDictionary.ContainsKey(updateType))
        {
            eventDictionary[updateType] += updateEvent;
            // Counts calls, not distinct handlers; adding the same handler twice counts two.
            UpdateCount++;

        }
    }
    public void RemoveUpdateEvent(UpdateType updateType, Action updateEvent)
    {
        if (eventDictionary.ContainsKey(updateType))
        {
            eventDictionary[updateType] -= updateEvent;
            UpdateCount--;
        }
    }

    public override void Tick()
    {

        if (!Application.isPlaying)
            return;

        if (quitgame == true)
            return;

        // Game handlers run only while the state is Running; UI handlers run every tick
        // afterwards.
        if (GARMERO.GameProgress.GameEntryBase.Instance.GameState == GameState.Running)
        {
            eventDictionary[UpdateType.Game]?.Invoke();
        }

        eventDictionary[UpdateType.UI]?.Invoke();
    }

    public override void FixedTick()
    {
        if (!Application.isPlaying)
            return;

        base.FixedTick();
        if (quitgame == true)
            return;

        eventDictionary[UpdateType.Fixed]?.Invoke();
    }
    public void OnLateUpdate()
    {
        eventDictionary[UpdateType.Late]?.Invoke();
    }
    public override void Initialize()
    {
        base.Initialize();

        // Each key starts with a null delegate, which the ?.Invoke calls skip.
        eventDictionary = new Dictionary<UpdateType, Action>
            {
                {UpdateType.UI ,null},
                {UpdateType.Game ,null},
                {UpdateType.Fixed ,null},
                {UpdateType.Late  ,null}
            };
        quitgame = false;
    }

    public override void OnQuitGame()
    {
        UpdateCount = 0;
        eventDictionary.Clear();
        quitgame = true;
    }
}
