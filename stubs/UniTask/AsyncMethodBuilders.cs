// Stand-in for UniTask (Cysharp.Threading.Tasks.CompilerServices): the builders behind `async UniTask`, `async UniTask<T>` and `async UniTaskVoid`.
using System;
using System.Runtime.CompilerServices;

namespace Cysharp.Threading.Tasks.CompilerServices
{
    // Holds the state machine after its first real await; every later resume calls MoveNext on this copy.
    internal sealed class StateMachineRunner<TStateMachine> where TStateMachine : IAsyncStateMachine
    {
        public TStateMachine StateMachine;
        public readonly Action MoveNext;

        private StateMachineRunner()
        {
            MoveNext = Run;
        }

        private void Run() => StateMachine.MoveNext();

        // The runner field lives inside the state machine's builder, so it is set before the state machine is copied.
        public static Action Get(ref Action runnerField, ref TStateMachine stateMachine)
        {
            if (runnerField != null) return runnerField;
            // Each suspending call gets a new runner that holds its own copy of the state machine,
            // while UniTask rents this runner from a pool and uses it as the task's promise too.
            var runner = new StateMachineRunner<TStateMachine>();
            runnerField = runner.MoveNext;
            runner.StateMachine = stateMachine;
            return runnerField;
        }
    }

    public struct AsyncUniTaskMethodBuilder
    {
        private UniTaskPromise _promise;
        private Action _runner;
        private Exception _syncException;

        public static AsyncUniTaskMethodBuilder Create() => default;

        public UniTask Task
        {
            get
            {
                if (_promise != null) return new UniTask(_promise);
                if (_syncException != null) return UniTask.FromException(_syncException);
                return UniTask.CompletedTask;
            }
        }

        public void SetResult()
        {
            _promise?.TrySetResult();
        }

        public void SetException(Exception exception)
        {
            if (_promise != null) _promise.TrySetException(exception);
            else _syncException = exception;
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            _promise ??= new UniTaskPromise();
            awaiter.OnCompleted(StateMachineRunner<TStateMachine>.Get(ref _runner, ref stateMachine));
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            _promise ??= new UniTaskPromise();
            awaiter.UnsafeOnCompleted(StateMachineRunner<TStateMachine>.Get(ref _runner, ref stateMachine));
        }

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            stateMachine.MoveNext();
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }
    }

    public struct AsyncUniTaskMethodBuilder<T>
    {
        private UniTaskPromise<T> _promise;
        private Action _runner;
        private Exception _syncException;
        private T _syncResult;

        public static AsyncUniTaskMethodBuilder<T> Create() => default;

        public UniTask<T> Task
        {
            get
            {
                if (_promise != null) return new UniTask<T>(_promise);
                if (_syncException != null) return UniTask.FromException<T>(_syncException);
                return new UniTask<T>(_syncResult);
            }
        }

        public void SetResult(T result)
        {
            if (_promise != null) _promise.TrySetResult(result);
            else _syncResult = result;
        }

        public void SetException(Exception exception)
        {
            if (_promise != null) _promise.TrySetException(exception);
            else _syncException = exception;
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            _promise ??= new UniTaskPromise<T>();
            awaiter.OnCompleted(StateMachineRunner<TStateMachine>.Get(ref _runner, ref stateMachine));
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            _promise ??= new UniTaskPromise<T>();
            awaiter.UnsafeOnCompleted(StateMachineRunner<TStateMachine>.Get(ref _runner, ref stateMachine));
        }

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            stateMachine.MoveNext();
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }
    }

    public struct AsyncUniTaskVoidMethodBuilder
    {
        private Action _runner;

        public static AsyncUniTaskVoidMethodBuilder Create() => default;

        public UniTaskVoid Task => default;

        public void SetResult()
        {
        }

        public void SetException(Exception exception)
        {
            UniTaskScheduler.PublishUnobservedTaskException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            awaiter.OnCompleted(StateMachineRunner<TStateMachine>.Get(ref _runner, ref stateMachine));
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            awaiter.UnsafeOnCompleted(StateMachineRunner<TStateMachine>.Get(ref _runner, ref stateMachine));
        }

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            stateMachine.MoveNext();
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }
    }
}
