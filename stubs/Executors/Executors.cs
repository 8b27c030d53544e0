// Stand-in for the Executors task library: an executor runs a task and hands back its future.
namespace Executors
{
    public interface ICallable<T>
    {
        T Call();
    }

    public interface IExecutor
    {
        Future<T> Submit<T>(ICallable<T> task);
    }

    public class Future<T>
    {
        readonly T result;
        public Future(T result) { this.result = result; }
        public bool IsDone { get { return true; } }
        public T GetResult() { return result; }
    }

    /// <summary>Runs each task at once, on the caller's thread.</summary>
    public class ImmediateExecutor : IExecutor
    {
        public Future<T> Submit<T>(ICallable<T> task) { return new Future<T>(task.Call()); }
    }
}
