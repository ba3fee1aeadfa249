using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using GARMERO.Pool;
using UnityEngine;

#region 运行中的Buff
/// <summary>
/// 挂在某个对象上、正在运行的一个Buff(BuffManager 按 Id 和持有者登记它)。
/// GetActiveBuff 创建时就启动 BuffData.BeginBuff(开始, 每 Interval 更新一次, Duration 到了结束);
/// 自然结束后从 BuffManager 移除自己; 被 BuffManager 移除(ReferencePool.Release → Clear)时让 BeginBuff 停下。
/// 叠加方式 BuffAddType 由 BuffManager 决定: OnlyOne 不再添加, Overflying 同名并存, Refresh 移除旧的再加新的。
/// </summary>
public class Buff : IReference
{
    /// <summary>
    /// 最多等几帧: 被停下的同名Buff跑完 OnBuffEnd, 或 BuffManager 登记新Buff(它在下一帧才登记)
    /// </summary>
    private const int MaxWaitFrames = 2;

    private static int _lastId;

    /// <summary>
    /// 已被停下、但 BeginBuff 还没有返回的Buff
    /// </summary>
    private static readonly List<BuffRun> StoppingRuns = new List<BuffRun>();

    /// <summary>
    /// Buff 的编号(从 1 开始, 0 和 -1 留给调用者表示"没有Buff")
    /// </summary>
    public int Id { get; private set; }

    /// <summary>
    /// Buff 名称, 即 BuffData 资源的名称
    /// </summary>
    public string BuffName { get; private set; }

    public BuffAddType BuffAddType { get; private set; }

    /// <summary>
    /// 被Buff的对象
    /// </summary>
    public GameObject BuffHolder { get; private set; }

    private BuffRun _run;

    /// <summary>
    /// 创建Buff并立即开始运行
    /// </summary>
    /// <param name="buffData">buff数据</param>
    /// <param name="holderData">buff持有数据(由这个Buff负责在结束后释放)</param>
    public static Buff GetActiveBuff(BuffData buffData, HolderData holderData)
    {
        var buff = ReferencePool.Acquire<Buff>();
        buff.Id = ++_lastId;
        buff.BuffName = buffData.name;
        buff.BuffAddType = buffData.BuffAddType;
        buff.BuffHolder = holderData.Holder;
        buff._run = new BuffRun(buff.Id, buffData, holderData, BuffManager.Instance);
        buff._run.Run().Forget();
        return buff;
    }

    /// <summary>
    /// 回收时(BuffManager 移除Buff)停止运行
    /// </summary>
    public void Clear()
    {
        _run?.Stop();
        _run = null;
        Id = 0;
        BuffName = null;
        BuffAddType = default;
        BuffHolder = null;
    }

    /// <summary>
    /// 一次运行: 与对象池里会被复用的 Buff 分开, 回收后仍在收尾的运行不会影响新的Buff
    /// </summary>
    private sealed class BuffRun
    {
        private readonly int _id;
        private readonly BuffData _buffData;
        private readonly HolderData _holderData;
        private readonly GameObject _holder;
        private readonly string _buffName;
        private readonly BuffManager _manager;

        private bool _stopped;
        private bool _finished;

        public BuffRun(int id, BuffData buffData, HolderData holderData, BuffManager manager)
        {
            _id = id;
            _buffData = buffData;
            _holderData = holderData;
            _holder = holderData.Holder;
            _buffName = buffData.name;
            _manager = manager;
        }

        public void Stop()
        {
            if (_stopped)
            {
                return;
            }

            _stopped = true;
            // BuffData.BeginBuff 的循环看到 ResumeCommand 为 false 后退出并调用 OnBuffEnd
            _holderData.ResumeCommand = false;
            if (!_finished)
            {
                StoppingRuns.Add(this);
            }
        }

        public async UniTaskVoid Run()
        {
            try
            {
                // 刷新(Refresh)时旧的同名Buff刚被停下: 先让它跑完 OnBuffEnd, 再开始新的, 免得旧的结束覆盖新的开始
                int frames = 0;
                while (HasStoppingSameBuff() && frames < MaxWaitFrames)
                {
                    await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Buff));
                    frames++;
                }

                if (!_stopped)
                {
                    await _buffData.BeginBuff(_holderData);
                }
            }
            catch (OperationCanceledException)
            {
                // 退出场景时 Buff 令牌被取消
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                _finished = true;
                StoppingRuns.Remove(this);
            }

            if (!_stopped)
            {
                await RemoveFromManager();
            }

            _holderData.Release();
        }

        private bool HasStoppingSameBuff()
        {
            foreach (var run in StoppingRuns)
            {
                if (run != this && ReferenceEquals(run._holder, _holder) && run._buffName == _buffName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 自然结束: 从 BuffManager 移除自己
        /// </summary>
        private async UniTask RemoveFromManager()
        {
            if (_manager == null)
            {
                return;
            }

            // BuffManager 在下一帧才登记新Buff, 在那之前结束的Buff要等登记后再移除, 否则会一直留在管理器里
            int frames = 0;
            while (!_stopped && !_manager.GetBuffData().ContainsKey(_id) && frames < MaxWaitFrames)
            {
                await UniTask.Yield();
                frames++;
            }

            if (!_stopped)
            {
                _manager.RemoveBuffById(_id);
            }
        }
    }
}
#endregion
