// Stands in for Unity's ResourceManagement package: operation handles that complete on the engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    public struct DownloadStatus
    {
        public long TotalBytes;
        public long DownloadedBytes;
        public bool IsDone;
        public float Percent => TotalBytes > 0 ? (float)DownloadedBytes / TotalBytes : IsDone ? 1f : 0f;
    }

    internal sealed class Operation
    {
        internal object result;
        internal AsyncOperationStatus status;
        internal Exception error;
        internal Action run;
        internal bool released;
        internal readonly TaskCompletionSource<object> tcs = new TaskCompletionSource<object>();
        internal event Action done;
        internal bool IsDone => status != AsyncOperationStatus.None;

        internal void RunNow()
        {
            if (IsDone) return;
            var r = run;
            run = null;
            r?.Invoke();
        }

        internal void Finish(object value, Exception e = null)
        {
            if (IsDone) return;
            result = value;
            error = e;
            status = e == null ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
            if (e != null) Debug.LogException(e);
            tcs.TrySetResult(value);
            var d = done;
            done = null;
            try { d?.Invoke(); }
            catch (Exception ex) { Debug.LogException(ex); }
        }

        internal void OnDone(Action a) { if (IsDone) a(); else done += a; }
    }

    public struct AsyncOperationHandle<TObject> : IEnumerator, IEquatable<AsyncOperationHandle<TObject>>
    {
        internal Operation op;
        internal AsyncOperationHandle(Operation op) { this.op = op; }

        public TObject Result => op != null && op.result is TObject t ? t : default;
        public AsyncOperationStatus Status => op?.status ?? AsyncOperationStatus.None;
        public bool IsDone => op == null || op.IsDone;
        /// <summary>
        /// Only ever 0 or 1, while Unity reports partial progress.
        /// </summary>
        public float PercentComplete => IsDone ? 1f : 0f;
        public Exception OperationException => op?.error;
        public Task<TObject> Task
        {
            get
            {
                var o = op;
                return o.tcs.Task.ContinueWith(t => o.result is TObject r ? r : default, TaskContinuationOptions.ExecuteSynchronously);
            }
        }
        public bool IsValid() => op != null && !op.released;
        public TObject WaitForCompletion() { op?.RunNow(); return Result; }
        /// <summary>
        /// TotalBytes and DownloadedBytes stay 0, so Percent is 1 once done and 0 before.
        /// </summary>
        public DownloadStatus GetDownloadStatus() => new DownloadStatus { IsDone = IsDone };
        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add { var self = this; op.OnDone(() => value(self)); }
            // Handlers cannot be removed in this stub, unlike Unity, where removing one stops it
            // being called.
            remove { }
        }
        public object Current => null;
        public bool MoveNext() => !IsDone;
        public void Reset() { }
        public static implicit operator AsyncOperationHandle(AsyncOperationHandle<TObject> h) => new AsyncOperationHandle(h.op);
        public bool Equals(AsyncOperationHandle<TObject> o) => op == o.op;
        public override int GetHashCode() => op?.GetHashCode() ?? 0;
    }

    public struct AsyncOperationHandle : IEnumerator
    {
        internal Operation op;
        internal AsyncOperationHandle(Operation op) { this.op = op; }

        public object Result => op?.result;
        public AsyncOperationStatus Status => op?.status ?? AsyncOperationStatus.None;
        public bool IsDone => op == null || op.IsDone;
        public float PercentComplete => IsDone ? 1f : 0f;
        public Exception OperationException => op?.error;
        public Task<object> Task => op.tcs.Task;
        public bool IsValid() => op != null && !op.released;
        public object WaitForCompletion() { op?.RunNow(); return Result; }
        public DownloadStatus GetDownloadStatus() => new DownloadStatus { IsDone = IsDone };
        public event Action<AsyncOperationHandle> Completed
        {
            add { var self = this; op.OnDone(() => value(self)); }
            remove { }
        }
        public AsyncOperationHandle<T> Convert<T>() => new AsyncOperationHandle<T>(op);
        public object Current => null;
        public bool MoveNext() => !IsDone;
        public void Reset() { }
    }
}

namespace UnityEngine.ResourceManagement.ResourceLocations
{
    public interface IResourceLocation
    {
        string PrimaryKey { get; }
        string InternalId { get; }
        Type ResourceType { get; }
    }
}

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    public struct SceneInstance
    {
        internal Scene scene;
        public Scene Scene => scene;
        /// <summary>
        /// Returns an operation that is already complete and changes nothing, while Unity activates
        /// the scene.
        /// </summary>
        public AsyncOperation ActivateAsync()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}

namespace UnityEngine.AddressableAssets.ResourceLocators
{
    public interface IResourceLocator
    {
        string LocatorId { get; }
        IEnumerable<object> Keys { get; }
    }

    internal sealed class FolderLocator : IResourceLocator
    {
        public string LocatorId => "AddressablesMainContentCatalog";
        /// <summary>
        /// Lists no keys, while Unity's locator lists the keys in its catalog.
        /// </summary>
        public IEnumerable<object> Keys => new object[0];
    }
}
