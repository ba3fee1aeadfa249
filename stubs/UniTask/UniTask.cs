// Stand-in for UniTask (Cysharp.Threading.Tasks): UniTask and UniTask<T>, awaitable values whose continuations run in the stand-in frame loop.
using System;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks.CompilerServices;

namespace Cysharp.Threading.Tasks
{
    public enum UniTaskStatus
    {
        Pending,
        Succeeded,
        Faulted,
        Canceled
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly partial struct UniTask
    {
        private readonly UniTaskPromise _promise;

        internal UniTask(UniTaskPromise promise)
        {
            _promise = promise;
        }

        public UniTaskStatus Status => _promise == null ? UniTaskStatus.Succeeded : _promise.Status;

        /// <summary>
        /// One task can be awaited any number of times here, since the promise keeps its outcome;
        /// in UniTask proper a task must be awaited only once.
        /// </summary>
        public Awaiter GetAwaiter() => new Awaiter(_promise);

        public override string ToString() => "UniTask(" + Status + ")";

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly UniTaskPromise _promise;

            internal Awaiter(UniTaskPromise promise)
            {
                _promise = promise;
            }

            public bool IsCompleted => _promise == null || _promise.Status != UniTaskStatus.Pending;

            public void GetResult()
            {
                _promise?.ThrowIfNotSucceeded();
            }

            public void OnCompleted(Action continuation) => UnsafeOnCompleted(continuation);

            public void UnsafeOnCompleted(Action continuation)
            {
                if (_promise == null) continuation();
                else _promise.OnCompleted(continuation);
            }
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        private readonly UniTaskPromise<T> _promise;
        private readonly T _result;

        internal UniTask(UniTaskPromise<T> promise)
        {
            _promise = promise;
            _result = default;
        }

        public UniTask(T result)
        {
            _promise = null;
            _result = result;
        }

        public UniTaskStatus Status => _promise == null ? UniTaskStatus.Succeeded : _promise.Status;

        public Awaiter GetAwaiter() => new Awaiter(_promise, _result);

        public UniTask AsUniTask() => _promise == null ? UniTask.CompletedTask : new UniTask(_promise);

        public static implicit operator UniTask(UniTask<T> task) => task.AsUniTask();

        public override string ToString() => "UniTask<" + typeof(T).Name + ">(" + Status + ")";

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly UniTaskPromise<T> _promise;
            private readonly T _result;

            internal Awaiter(UniTaskPromise<T> promise, T result)
            {
                _promise = promise;
                _result = result;
            }

            public bool IsCompleted => _promise == null || _promise.Status != UniTaskStatus.Pending;

            public T GetResult() => _promise == null ? _result : _promise.GetResult();

            public void OnCompleted(Action continuation) => UnsafeOnCompleted(continuation);

            public void UnsafeOnCompleted(Action continuation)
            {
                if (_promise == null) continuation();
                else _promise.OnCompleted(continuation);
            }
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid
    {
        // An async UniTaskVoid method runs on its own; faults are logged by its builder.
        public void Forget()
        {
        }
    }
}
