/*
 * Abstract base for tasks: each subclass must answer messages through HandleMessage and may
 * override the empty lifecycle hooks; type and priority are fixed at construction, while id, data
 * and the released flag stay settable.
 */
namespace TELRELIN.Tasks.Base
{
	abstract public class Task
	{
		public Task(TaskType taskType, int priority)
		{
			Priority = priority;
			TaskType = taskType;
			IsReleased = false;
		}

		public uint TaskId { get; set; }
		public TaskType TaskType { get; private set; }
		public int Priority { get; private set; }
		public object Data { get; set; }
		public object FadeData { get; set; }
		public bool IsReleased { get; set; }

		abstract public object HandleMessage(Message message);

		public virtual void Start() {}
		public virtual void FixedUpdate() {}
		public virtual void Update() {}
		public virtual void LateUpdate() {}
		public virtual void OnAddTask() {}
		public virtual void OnRelease() {}
	}
}
