// Stand-in for UniTask (Cysharp.Threading.Tasks): the UniTask.* factory methods (Yield, Delay, WaitUntil, WhenAll, ...), counted in stand-in frames and game time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public readonly partial struct UniTask
    {
        public static readonly UniTask CompletedTask = new UniTask();

        public static UniTask<T> FromResult<T>(T value) => new UniTask<T>(value);

        public static UniTask FromException(Exception exception)
        {
            var promise = new UniTaskPromise();
            promise.TrySetException(exception);
            return new UniTask(promise);
        }

        public static UniTask<T> FromException<T>(Exception exception)
        {
            var promise = new UniTaskPromise<T>();
            promise.TrySetException(exception);
            return new UniTask<T>(promise);
        }

        public static UniTask FromCanceled(CancellationToken cancellationToken = default)
        {
            var promise = new UniTaskPromise();
            promise.TrySetCanceled(cancellationToken);
            return new UniTask(promise);
        }

        /// <summary>
        /// In UniTask the parameterless and timing-only Yield overloads return a YieldAwaitable;
        /// this stub returns a UniTask, polled through Schedule like the cancellable overloads.
        /// </summary>
        public static UniTask Yield() => Yield(PlayerLoopTiming.Update, CancellationToken.None);

        public static UniTask Yield(PlayerLoopTiming timing) => Yield(timing, CancellationToken.None);

        public static UniTask Yield(CancellationToken cancellationToken, bool cancelImmediately = false) =>
            Yield(PlayerLoopTiming.Update, cancellationToken, cancelImmediately);

        public static UniTask Yield(PlayerLoopTiming timing, CancellationToken cancellationToken, bool cancelImmediately = false)
        {
            if (!UniTaskLoop.IsUpdateTiming(timing)) return Schedule(timing, cancellationToken, cancelImmediately, () => true);
            int frame = Time.frameCount;
            return Schedule(timing, cancellationToken, cancelImmediately, () => Time.frameCount != frame);
        }

        public static UniTask NextFrame(PlayerLoopTiming timing = PlayerLoopTiming.Update, CancellationToken cancellationToken = default,
            bool cancelImmediately = false)
        {
            int frame = Time.frameCount;
            return Schedule(timing, cancellationToken, cancelImmediately, () => Time.frameCount != frame);
        }

        public static UniTask NextFrame(CancellationToken cancellationToken, bool cancelImmediately = false) =>
            NextFrame(PlayerLoopTiming.Update, cancellationToken, cancelImmediately);

        public static UniTask WaitForFixedUpdate(CancellationToken cancellationToken = default, bool cancelImmediately = false) =>
            Yield(PlayerLoopTiming.LastFixedUpdate, cancellationToken, cancelImmediately);

        public static UniTask WaitForEndOfFrame(CancellationToken cancellationToken = default, bool cancelImmediately = false) =>
            Yield(PlayerLoopTiming.LastPostLateUpdate, cancellationToken, cancelImmediately);

        public static UniTask WaitForSeconds(float duration, bool ignoreTimeScale = false, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update,
            CancellationToken cancellationToken = default, bool cancelImmediately = false) =>
            Delay(TimeSpan.FromSeconds(duration), ignoreTimeScale, delayTiming, cancellationToken, cancelImmediately);

        public static UniTask Delay(int millisecondsDelay, bool ignoreTimeScale = false, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update,
            CancellationToken cancellationToken = default, bool cancelImmediately = false) =>
            Delay(TimeSpan.FromMilliseconds(millisecondsDelay), ignoreTimeScale, delayTiming, cancellationToken, cancelImmediately);

        public static UniTask Delay(TimeSpan delayTimeSpan, bool ignoreTimeScale = false, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update,
            CancellationToken cancellationToken = default, bool cancelImmediately = false) =>
            Delay(delayTimeSpan, ignoreTimeScale ? DelayType.UnscaledDeltaTime : DelayType.DeltaTime, delayTiming, cancellationToken, cancelImmediately);

        public static UniTask Delay(int millisecondsDelay, DelayType delayType, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update,
            CancellationToken cancellationToken = default, bool cancelImmediately = false) =>
            Delay(TimeSpan.FromMilliseconds(millisecondsDelay), delayType, delayTiming, cancellationToken, cancelImmediately);

        // Scaled game time by default; unscaled and "realtime" both count the stand-in's fixed unscaled frame time.
        public static UniTask Delay(TimeSpan delayTimeSpan, DelayType delayType, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update,
            CancellationToken cancellationToken = default, bool cancelImmediately = false)
        {
            if (delayTimeSpan < TimeSpan.Zero) throw new ArgumentOutOfRangeException(nameof(delayTimeSpan), "Delay does not allow minus delayTimeSpan.");
            double seconds = delayTimeSpan.TotalSeconds;
            double elapsed = 0;
            int frame = Time.frameCount;
            return Schedule(delayTiming, cancellationToken, cancelImmediately, () =>
            {
                if (Time.frameCount == frame) return false;
                elapsed += delayType == DelayType.DeltaTime ? Time.deltaTime : Time.unscaledDeltaTime;
                return elapsed >= seconds;
            });
        }

        public static UniTask WaitUntil(Func<bool> predicate, PlayerLoopTiming timing = PlayerLoopTiming.Update,
            CancellationToken cancellationToken = default, bool cancelImmediately = false) =>
            Schedule(timing, cancellationToken, cancelImmediately, predicate);

        public static UniTask WaitWhile(Func<bool> predicate, PlayerLoopTiming timing = PlayerLoopTiming.Update,
            CancellationToken cancellationToken = default, bool cancelImmediately = false) =>
            Schedule(timing, cancellationToken, cancelImmediately, () => !predicate());

        public static UniTask WhenAll(params UniTask[] tasks) => WhenAll((IEnumerable<UniTask>)tasks);

        public static UniTask WhenAll(IEnumerable<UniTask> tasks)
        {
            var list = tasks.ToArray();
            var promise = new UniTaskPromise();
            int remaining = list.Length;
            if (remaining == 0) return CompletedTask;
            foreach (var task in list)
            {
                var awaiter = task.GetAwaiter();
                awaiter.UnsafeOnCompleted(() =>
                {
                    try
                    {
                        awaiter.GetResult();
                    }
                    catch (Exception e)
                    {
                        promise.TrySetException(e);
                        return;
                    }

                    if (--remaining == 0) promise.TrySetResult();
                });
            }

            return new UniTask(promise);
        }

        public static UniTask<T[]> WhenAll<T>(params UniTask<T>[] tasks) => WhenAll((IEnumerable<UniTask<T>>)tasks);

        public static UniTask<T[]> WhenAll<T>(IEnumerable<UniTask<T>> tasks)
        {
            var list = tasks.ToArray();
            var results = new T[list.Length];
            var promise = new UniTaskPromise<T[]>();
            int remaining = list.Length;
            if (remaining == 0) return new UniTask<T[]>(results);
            for (int i = 0; i < list.Length; i++)
            {
                int index = i;
                var awaiter = list[i].GetAwaiter();
                awaiter.UnsafeOnCompleted(() =>
                {
                    try
                    {
                        results[index] = awaiter.GetResult();
                    }
                    catch (Exception e)
                    {
                        promise.TrySetException(e);
                        return;
                    }

                    if (--remaining == 0) promise.TrySetResult(results);
                });
            }

            return new UniTask<T[]>(promise);
        }

        // Completes with the index of the first task to finish.
        public static UniTask<int> WhenAny(params UniTask[] tasks) => WhenAny((IEnumerable<UniTask>)tasks);

        public static UniTask<int> WhenAny(IEnumerable<UniTask> tasks)
        {
            var list = tasks.ToArray();
            if (list.Length == 0) throw new ArgumentException("The tasks argument contains no tasks.");
            var promise = new UniTaskPromise<int>();
            for (int i = 0; i < list.Length; i++)
            {
                int index = i;
                var awaiter = list[i].GetAwaiter();
                awaiter.UnsafeOnCompleted(() =>
                {
                    try
                    {
                        awaiter.GetResult();
                    }
                    catch (Exception e)
                    {
                        promise.TrySetException(e);
                        return;
                    }

                    promise.TrySetResult(index);
                });
            }

            return new UniTask<int>(promise);
        }

        // Polls `done` at the timing's runner each frame until it returns true or the token is canceled.
        internal static UniTask Schedule(PlayerLoopTiming timing, CancellationToken cancellationToken, bool cancelImmediately, Func<bool> done)
        {
            if (cancellationToken.IsCancellationRequested) return FromCanceled(cancellationToken);
            var promise = new UniTaskPromise();
            CancellationTokenRegistration registration = default;
            if (cancelImmediately && cancellationToken.CanBeCanceled)
                registration = cancellationToken.Register(() => promise.TrySetCanceled(cancellationToken));

            UniTaskLoop.Add(timing, () =>
            {
                if (promise.Status != UniTaskStatus.Pending)
                {
                    registration.Dispose();
                    return false;
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    registration.Dispose();
                    promise.TrySetCanceled(cancellationToken);
                    return false;
                }

                bool finished;
                try
                {
                    finished = done();
                }
                catch (Exception e)
                {
                    registration.Dispose();
                    promise.TrySetException(e);
                    return false;
                }

                if (!finished) return true;
                registration.Dispose();
                promise.TrySetResult();
                return false;
            });
            return new UniTask(promise);
        }
    }
}
