/*
 * Host of Task coroutines: a MonoBehaviour made on first use that survives scene loads.
 */
namespace Tiny.Coroutine
{
    public class TaskManager : MonoEngine.MonoSingleton<TaskManager>
    {
        public Task CreateTask(string name, System.Collections.IEnumerator coroutine, bool autoStart = true)
        {
            return new Task(name, coroutine, autoStart);
        }
    }
}
