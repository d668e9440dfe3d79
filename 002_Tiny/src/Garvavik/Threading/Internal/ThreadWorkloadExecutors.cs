/*
 * Executor signatures for a single workload item, optionally with its index and an extra object
 * argument.
 */
namespace Garvavik.Threading.Internal
{
    public delegate void ThreadWorkloadExecutorArgIndexed<T>(T workload, int workloadIndex, object extraArgument);

    public delegate void ThreadWorkloadExecutorArg<T>(T workload, object extraArgument);

    public delegate void ThreadWorkloadExecutorIndexed<T>(T workload, int workloadIndex);

    public delegate void ThreadWorkloadExecutor<T>(T workload);
}
