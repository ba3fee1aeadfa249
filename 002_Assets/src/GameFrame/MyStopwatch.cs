/*
 * Measures elapsed game time with pooled instances. Start takes an instance from ReferencePool and
 * records the current Time.time. ElapsedTime is read against that stamp, and Stop hands the
 * instance back to the pool.
 */
using GARMERO.Pool;
using UnityEngine;

namespace GARMERO
{
    /// <summary>
    /// 一个用于测量时间的秒表类，提供启动计时、读取经过的时间和停止的功能。
    /// </summary>
    public class MyStopwatch : IReference
    {
        /// <summary>
        /// 存储计时器开始时刻的时间戳。
        /// </summary>
        private float beginTime;

        /// <summary>
        /// 获取当前已经计时的时间。
        /// </summary>
        public float ElapsedTime
        {
            get
            {
                // Uses scaled Time.time: for example, starting at 10.0 and reading at 12.5 gives
                // 2.5; the clamp keeps the result from going below zero.
                return Mathf.Clamp(Time.time - beginTime, 0, Mathf.Infinity);
            }
        }

        /// <summary>
        /// 启动计时器并返回一个MyStopwatch对象。
        /// </summary>
        /// <returns>返回一个启动了计时器的MyStopwatch对象。</returns>
        public static MyStopwatch Start()
        {
            var result = ReferencePool.Acquire<MyStopwatch>();
            result.beginTime = Time.time;
            return result;
        }

        /// <summary>
        /// 停止计时器。
        /// </summary>
        public void Stop()
        {
            // After release the pool may hand this instance to a later Start, so a held reference
            // should not be read afterwards.
            ReferencePool.Release(this);
        }

        public void Clear()
        {
            beginTime = 0.0f;
        }
    }

}
