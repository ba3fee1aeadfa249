// Stand-in for UniTask (Cysharp.Threading.Tasks): Forget, and awaiting Unity AsyncOperations by polling them in the frame loop.
using System;
using System.Threading;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public static class UniTaskExtensions
    {
        public static void Forget(this UniTask task)
        {
            var awaiter = task.GetAwaiter();
            if (awaiter.IsCompleted)
            {
                Observe(awaiter);
                return;
            }

            awaiter.UnsafeOnCompleted(() => Observe(awaiter));
        }

        public static void Forget<T>(this UniTask<T> task) => task.AsUniTask().Forget();

        private static void Observe(UniTask.Awaiter awaiter)
        {
            try
            {
                awaiter.GetResult();
            }
            catch (Exception e)
            {
                UniTaskScheduler.PublishUnobservedTaskException(e);
            }
        }
    }

    public static class UnityAsyncExtensions
    {
        public static UniTask ToUniTask(this AsyncOperation asyncOperation, PlayerLoopTiming timing = PlayerLoopTiming.Update,
            CancellationToken cancellationToken = default, bool cancelImmediately = false)
        {
            if (cancellationToken.IsCancellationRequested) return UniTask.FromCanceled(cancellationToken);
            if (asyncOperation.isDone) return UniTask.CompletedTask;
            return UniTask.Schedule(timing, cancellationToken, cancelImmediately, () => asyncOperation.isDone);
        }

        /// <summary>
        /// Awaiting always goes through ToUniTask with Update timing and no token, so completion is
        /// found by polling isDone each frame; UniTask's own awaiter for an AsyncOperation hooks
        /// the operation's completed event instead.
        /// </summary>
        public static UniTask.Awaiter GetAwaiter(this AsyncOperation asyncOperation) => asyncOperation.ToUniTask().GetAwaiter();
    }
}
