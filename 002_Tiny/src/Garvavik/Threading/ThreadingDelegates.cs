/*
 * Contracts for threaded work. A worker object runs or aborts its own work. Completion delegates
 * report a finished array, a finished slice of it, single workers or worker batches, and dispatch
 * delegates run code with or without an argument or a result.
 */
namespace Garvavik.Threading
{
    public interface IThreadWorkerObject
    {
        void ExecuteThreadedWork();

        void AbortThreadedWork();
    }

    public delegate void MultithreadedWorkloadComplete<T>(T[] workLoad);

    /// <summary>
    /// firstIndex and lastIndex mark the finished package's range within workLoad.
    /// </summary>
    public delegate void MultithreadedWorkloadPackageComplete<T>(T[] workLoad, int firstIndex, int lastIndex);

    public delegate void ThreadDispatchDelegate();

    public delegate void ThreadDispatchDelegateArg(object arg);

    public delegate object ThreadDispatchDelegateArgReturn(object arg);

    public delegate object ThreadDispatchDelegateReturn();

    public delegate void ThreadPoolSchedulerEvent(IThreadWorkerObject[] finishedObjects);

    public delegate void ThreadedWorkCompleteEvent(IThreadWorkerObject finishedObject);
}
