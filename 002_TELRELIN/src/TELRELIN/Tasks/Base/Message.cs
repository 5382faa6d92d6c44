/*
 * A message carries an integer ID and an untyped parameter to tasks, addressed either by task type
 * or by a numeric task id.
 */
namespace TELRELIN.Tasks.Base
{
	public class Message
	{
		public Message(TaskType targetTaskType, int messageID, object param)
		{
			TargetTaskType = targetTaskType;
			TargetTaskId = 0;
			ID = messageID;
			Param = param;
		}
		/// <summary>
		/// Addressing by id records the type as Broadcast.
		/// </summary>
		public Message(uint targetTaskId, int messageID, object param)
		{
			TargetTaskType = TaskType.Broadcast;
			TargetTaskId = targetTaskId;
			ID = messageID;
			Param = param;
		}

		public TaskType TargetTaskType { get; private set; }
		public uint TargetTaskId { get; private set; }
		public int ID { get; private set; }
		public object Param { get; private set; }

		public const int GlobalMessage_SendPacket = 1;
	}
}
