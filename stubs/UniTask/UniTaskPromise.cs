// Stand-in for UniTask (Cysharp.Threading.Tasks): the completion state behind a UniTask, and UniTaskCompletionSource.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Cysharp.Threading.Tasks
{
    internal class UniTaskPromise
    {
        private Action _continuation;
        private List<Action> _moreContinuations;
        private ExceptionDispatchInfo _exception;
        private CancellationToken _cancellationToken;

        public UniTaskStatus Status { get; private set; }

        public Exception Exception => _exception?.SourceException;

        public bool TrySetResult() => TryComplete(UniTaskStatus.Succeeded);

        public bool TrySetException(Exception exception)
        {
            if (exception is OperationCanceledException canceled) return TrySetCanceled(canceled.CancellationToken);
            if (Status != UniTaskStatus.Pending) return false;
            // A fault that nothing ever reads stays silent here, whereas UniTask's completion
            // source reports an unread fault to the unobserved-exception handler once it is
            // garbage-collected.
            _exception = ExceptionDispatchInfo.Capture(exception);
            return TryComplete(UniTaskStatus.Faulted);
        }

        public bool TrySetCanceled(CancellationToken cancellationToken = default)
        {
            if (Status != UniTaskStatus.Pending) return false;
            _cancellationToken = cancellationToken;
            return TryComplete(UniTaskStatus.Canceled);
        }

        protected bool TryComplete(UniTaskStatus status)
        {
            if (Status != UniTaskStatus.Pending) return false;
            Status = status;
            var first = _continuation;
            var more = _moreContinuations;
            _continuation = null;
            _moreContinuations = null;
            if (first != null) RunContinuation(first);
            if (more != null)
            {
                foreach (var continuation in more) RunContinuation(continuation);
            }
            return true;
        }

        private static void RunContinuation(Action continuation)
        {
            try
            {
                continuation();
            }
            catch (Exception e)
            {
                UniTaskScheduler.PublishUnobservedTaskException(e);
            }
        }

        public void OnCompleted(Action continuation)
        {
            if (Status != UniTaskStatus.Pending)
            {
                continuation();
                return;
            }

            if (_continuation == null)
            {
                _continuation = continuation;
            }
            else
            {
                _moreContinuations ??= new List<Action>();
                _moreContinuations.Add(continuation);
            }
        }

        public void ThrowIfNotSucceeded()
        {
            switch (Status)
            {
                case UniTaskStatus.Succeeded:
                    return;
                case UniTaskStatus.Faulted:
                    _exception.Throw();
                    return;
                case UniTaskStatus.Canceled:
                    throw new OperationCanceledException(_cancellationToken);
                default:
                    throw new InvalidOperationException("UniTask is not yet completed; await it instead of reading its result.");
            }
        }
    }

    internal sealed class UniTaskPromise<T> : UniTaskPromise
    {
        private T _result;

        public bool TrySetResult(T result)
        {
            if (Status != UniTaskStatus.Pending) return false;
            _result = result;
            return TryComplete(UniTaskStatus.Succeeded);
        }

        public T GetResult()
        {
            ThrowIfNotSucceeded();
            return _result;
        }
    }

    internal static class UniTaskScheduler
    {
        // Faults nobody awaits end up in the log, as in Unity; cancellations are quiet.
        public static void PublishUnobservedTaskException(Exception exception)
        {
            // UniTask's scheduler first hands the exception to its UnobservedTaskException event
            // when one is subscribed, and can be set to pass cancellations on too; this stub has
            // neither option and always logs.
            if (exception is OperationCanceledException) return;
            UnityEngine.Debug.LogException(exception);
        }
    }

    public class UniTaskCompletionSource
    {
        private readonly UniTaskPromise _promise = new UniTaskPromise();

        public UniTask Task => new UniTask(_promise);

        public bool TrySetResult() => _promise.TrySetResult();

        public bool TrySetCanceled(CancellationToken cancellationToken = default) => _promise.TrySetCanceled(cancellationToken);

        public bool TrySetException(Exception exception) => _promise.TrySetException(exception);
    }

    public class UniTaskCompletionSource<T>
    {
        private readonly UniTaskPromise<T> _promise = new UniTaskPromise<T>();

        public UniTask<T> Task => new UniTask<T>(_promise);

        public bool TrySetResult(T result) => _promise.TrySetResult(result);

        public bool TrySetCanceled(CancellationToken cancellationToken = default) => _promise.TrySetCanceled(cancellationToken);

        public bool TrySetException(Exception exception) => _promise.TrySetException(exception);
    }
}
