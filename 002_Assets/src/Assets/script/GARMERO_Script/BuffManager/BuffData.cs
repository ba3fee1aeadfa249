/*
 * Runs a timed buff as an async loop on Unity's Update tick. BeginBuff first fixes an end time
 * from Duration and a first tick time from Interval, then calls OnBuffBegin once. Each frame it
 * calls OnBuffUpdata whenever the tick time has passed. The loop stops at the end time, on a Buff
 * cancel, or when the holder's ResumeCommand turns false, and OnBuffEnd then runs. Subclasses put
 * their effect in the three hooks.
 */
using GARMERO.GameProgress;
using UnityEngine;
using Cysharp.Threading.Tasks;
using GARMERO;

namespace GARMERO.GameProgress
{
    public abstract class BuffData : ScriptDataBase
    {
        public string Information = "这是一个Buff";

        public float Duration;
        public float Interval;
        public BuffAddType BuffAddType;

        /// <summary>
        /// 启动Buff
        /// </summary>
        /// <param name="holderData">被Buff的对象</param>
        public virtual async UniTask BeginBuff(HolderData holderData)
        {
            var overTime = GetOverTime();
            var nextCdTime = GetNextCDTime();
            OnBuffBegin(holderData);
            // Ticks begin one Interval after start, not at start. With Interval 1 and Duration 3
            // from t=0, ticks land on the first frames after t≈1 and t≈2. Each new tick time is
            // taken from that frame's time, so frame lag adds up, and a third tick near t=3
            // usually falls past the end time.
            while (Time.time <= overTime && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.Buff) && holderData.ResumeCommand)
            {
                if (Time.time > nextCdTime)
                {
                    OnBuffUpdata(holderData);
                    nextCdTime = GetNextCDTime();
                }
                await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Buff), false);
            }
            OnBuffEnd(holderData);
        }
        protected virtual void OnBuffBegin(HolderData holderData)
        {

        }
        protected virtual void OnBuffUpdata(HolderData holderData)
        {

        }
        protected virtual void OnBuffEnd(HolderData holderData)
        {

        }

        /// <summary>
        /// 获取下一个CD时间
        /// </summary>
        /// <returns></returns>
        protected float GetNextCDTime()
        {
            return Time.time + Interval;
        }
        /// <summary>
        /// 获取结束的时间
        /// </summary>
        /// <returns></returns>
        protected float GetOverTime()
        {
            return Time.time + Duration;
        }
    }
}
