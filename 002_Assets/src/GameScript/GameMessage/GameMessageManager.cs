/*
 * Queues display requests and plays one per Tick. Show wraps a ShowMessage call with the given
 * data in a closure and enqueues it. Tick runs the oldest closure only while the current level is
 * not the Launcher scene, so requests made there wait until another scene loads. NormalTips pairs
 * a message string with a float.
 */
using GARMERO.GameProgress;
using GARMERO.NetWork;
using System;
using System.Collections.Generic;
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace GARMERO.Frame
{
    public struct NormalTips
    {
        public string Message;
        public float Surtime;
        public NormalTips(string message, float surtime)
        {
            Message = message;
            Surtime = surtime;
        }
    }

    [CreateAssetMenu(fileName = "GameMessageManager", menuName = "GARMEROFrame/Manager/GameMessageManager", order = 1)]
    public partial class GameMessageManager : ManagerBase<GameMessageManager>, IGameMessageManager
    {
        Queue<Action> Messages;
        [Inject] private UIManager uiManager;
        [Inject] InputManager _inputManager;
        public override void Initialize()
        {
            base.Initialize();
            // The queue exists only after Initialize, so Show needs Initialize to have run first.
            Messages = new Queue<Action>();
        }

        public override void Tick()
        {
            base.Tick();
            // Requests are held, not dropped, while the Launcher scene is active.
            if (LevelManager.Instance.NowLevel.sceneType != SceneType.Launcher)
            {
                if (Messages.Count > 0)
                {
                    // At most one message runs per Tick; for example, three queued messages take
                    // three ticks.
                    Messages.Dequeue()();
                }
            }
        }

        public void Show<T>(T data)where T : struct
        {
            Debug_M.Log($"展示信息");
            // The struct is copied into the closure at enqueue time, so later changes to the
            // caller's variable do not change the message.
            Messages.Enqueue(delegate () { ShowMessage(data); });
        }
    }
}
