/*
 * Runs game tasks kept in a linked list sorted by ascending Priority, calling each task's Start,
 * FixedUpdate, Update and LateUpdate in list order and skipping released ones. Releasing only sets
 * IsReleased, and the task stays listed until the end of LateUpdate, where flagged tasks get
 * OnRelease and are removed. Messages either reach tasks at once through PostMessage or wait in a
 * queue from SendMessage, which is drained after that removal. Awake must run before any other
 * call, because it creates the list and the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TELRELIN.Tasks.Base;

namespace TELRELIN.Tasks
{
    public class TaskScheduler
    {
        /// <summary>
        /// Only the queue's starting capacity; the Queue grows past it when needed.
        /// </summary>
        const int taskCapacity = 100;

        /// <summary>
        /// Ids start at 1, and AddTask skips 0, since a Message with TargetTaskId 0 is routed by
        /// task type instead.
        /// </summary>
        uint NextTaskID;

        public TaskScheduler(GameMainObject parent)
        {
            this.Parent = parent;
            this.NextTaskID = 1U;
        }

        #region Properties
        //メインタスクやマップタスク、キャラクタタスク、エフェクトタスク等、予め全てのタスクを登録しておき、
        //優先順位に基づきタスクを実行していく。
        private LinkedList<Task> TaskPriorityList { get; set; }
        //Messageキュー
        private Queue<Message> MessageQueue { get; set; }

        private GameMainObject Parent { get; set; }
        #endregion

        #region Delegate
        delegate void UpdateFunc(Task task);
        #endregion

        #region Main
        public void Awake()
        {
            TaskPriorityList = new LinkedList<Task>();
            MessageQueue = new Queue<Message>(taskCapacity);
        }

        public void Start()
        {
            for (LinkedListNode<Task> node = this.TaskPriorityList.First; node != null; node = node.Next)
            {
                if (!node.Value.IsReleased)
                {
                    node.Value.Start();
                }
            }
            return;
        }

        public void FixedUpdate()
        {
            for (LinkedListNode<Task> node = this.TaskPriorityList.First; node != null; node = node.Next)
            {
                if (!node.Value.IsReleased)
                {
                    node.Value.FixedUpdate();
                }
            }
            return;
        }

        public void Update()
        {
            for (LinkedListNode<Task> node = this.TaskPriorityList.First; node != null; node = node.Next)
            {
                if (!node.Value.IsReleased)
                {
                    node.Value.Update();
                }
            }
            return;
        }

        public void LateUpdate()
        {
            for (LinkedListNode<Task> node = this.TaskPriorityList.First; node != null; node = node.Next)
            {
                if (!node.Value.IsReleased)
                {
                    node.Value.LateUpdate();
                }
            }

            // Removal runs before the queue is drained, so queued messages are delivered only to
            // tasks still in the list.
            RemoveFinishedOrExpiredTasks();

            while (this.MessageQueue.Count > 0)
            {
                // Count is checked again on each pass, so messages queued by handlers during this
                // drain are delivered in the same frame.
                PostMessage(this.MessageQueue.Dequeue());
            }

            return;
        }
        #endregion

        #region add / release / update
        #region add
        public uint AddTask(Task task)
        {
            // The new task goes before the first node with a strictly greater priority, so equal
            // priorities keep insertion order. With priorities 10, 50, 50, 80, a new 50 lands just
            // before 80.
            LinkedListNode<Task> node = this.TaskPriorityList.First;
            task.TaskId = this.NextTaskID;
            this.NextTaskID += 1;
            // After uint.MaxValue the counter wraps to 0 and is bumped to 1, keeping 0 reserved.
            if (this.NextTaskID == 0U)
            {
                this.NextTaskID += 1;
            }

            // 挿入すべき位置を探す
            while (node != null)
            {
                if (node.Value.Priority > task.Priority)
                {
                    // 優先度を考慮する場所が見つかったら挿入（優先度が低い順で挿入）
                    this.TaskPriorityList.AddBefore(node, task);
                    // OnAddTask runs after insertion, so code it calls can already find the task
                    // through GetTask.
                    task.OnAddTask();
                    return task.TaskId;
                }

                node = node.Next;
            }

            // 挿入すべき位置が見つからなかったら末尾に追加する。
            this.TaskPriorityList.AddLast(task);
            task.OnAddTask();
            return task.TaskId;
        }
        #endregion

        #region release
        public void ReleaseTask(TaskType type)
        {
            for (LinkedListNode<Task> node = this.TaskPriorityList.First; node != null; node = node.Next)
            {
                // Every task of the type is flagged, not just the first.
                if (type == node.Value.TaskType)
                {
                    ReleaseTask(node.Value);
                }
            }
        }

        public void ReleaseTask(uint taskId)
        {
            Task task = GetTask(taskId);
            if (task != null)
            {
                ReleaseTask(task);
            }

            return;
        }

        public void ReleaseTask(Task task)
        {
            // Only sets the flag. Removal waits until RemoveFinishedOrExpiredTasks, so loops that
            // are walking the list are never disturbed.
            task.IsReleased = true;
        }

        public void ReleaseAllTask()
        {
            for (LinkedListNode<Task> node = this.TaskPriorityList.First; node != null; node = node.Next)
            {
                ReleaseTask(node.Value);
            }
        }
        #endregion

        #region remove
        private void RemoveFinishedOrExpiredTasks()
        {
            // Walks from the tail toward the head. The previous node is read before any removal,
            // and the loop ends when the head's Previous is null.
            LinkedListNode<Task> node = this.TaskPriorityList.Last;
            while (node != null)
            {
                LinkedListNode<Task> prevNode;
                if (TryGetTask(node.Value, out prevNode))
                {
                    //ループ終了条件、prevの値を先に動かしておかないことには自身が消されてnullになる。
                    node = prevNode.Previous;

                    if (prevNode.Value.IsReleased)
                    {
                        prevNode.Value.OnRelease();
                        this.TaskPriorityList.Remove(prevNode);
                    }
                }
            }
        }
        #endregion

        #region other
        public bool TryGetTask(Task pointer, out LinkedListNode<Task> task)
        {
            // LinkedList.Find scans from the head and returns the first node whose value equals
            // the task, or null.
            task = TaskPriorityList.Find(pointer);
            if (task != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        #endregion

        #region メッセージ
        /// <summary>
        /// メッセージをキューに格納（キューイングしてアップデート処理の最後に実行）
        /// </summary>
        /// <param name="targetTaskType">届け先</param>
        /// <param name="messageID">メッセージID</param>
        /// <param name="param">パラメータ</param>
        public void SendMessage(TaskType targetTaskType, int messageID, System.Object param)
        {
            //キュー登録
            this.MessageQueue.Enqueue(new Message(targetTaskType, messageID, param));
        }

        /// <summary>
        /// Same as the type-based overload, but the message targets one task id and is delivered
        /// during LateUpdate.
        /// </summary>
        public void SendMessage(uint taskId, int messageID, System.Object param)
        {
            //キュー登録
            this.MessageQueue.Enqueue(new Message(taskId, messageID, param));
        }

        /// <summary>
        /// メッセージをタスクに渡して即時処理
        /// </summary>
        /// <param name="targetTaskType">届け先</param>
        /// <param name="messageID">メッセージID</param>
        /// <param name="param">パラメータ</param>
        public System.Object PostMessage(TaskType targetTaskType, int messageID, System.Object param)
        {
            return PostMessage(new Message(targetTaskType, messageID, param));
        }
        public System.Object PostMessage(uint taskId, int messageID, System.Object param)
        {
            return PostMessage(new Message(taskId, messageID, param));
        }

        /// <summary>
        /// A non-zero TargetTaskId goes only to the first task with that id, and that task's result
        /// is returned. Otherwise every task of the type receives it (all tasks for Broadcast), and
        /// the last result is returned. Flagged tasks that are still listed also receive messages.
        /// </summary>
        public System.Object PostMessage(Message msg)
        {
            System.Object retObj = null;

            for (LinkedListNode<Task> node = this.TaskPriorityList.First; node != null; node = node.Next)
            {
                if (msg.TargetTaskId != 0)
                {
                    if (msg.TargetTaskId == node.Value.TaskId)
                    {
                        return node.Value.HandleMessage(msg);
                    }
                }
                else if (msg.TargetTaskType == TaskType.Broadcast || msg.TargetTaskType == node.Value.TaskType)
                {
                    retObj = node.Value.HandleMessage(msg);
                }
            }

            return retObj;
        }
        #endregion

        #region タスク取得関係の関数
        /// <summary>
        /// 特定タスクの存在確認
        /// </summary>
        /// <param name="targetTaskType">判定するタスク</param>
        public bool TryGetTask(TaskType targetTaskType)
        {
            // Released tasks still in the list count as present until the end of LateUpdate.
            for (LinkedListNode<Task> node = this.TaskPriorityList.First; node != null; node = node.Next)
            {
                if (targetTaskType == node.Value.TaskType)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// A linear scan that returns the first task with the id, or null. It also finds tasks
        /// flagged as released but not yet removed.
        /// </summary>
        public Task GetTask(uint taskId)
        {
            for (LinkedListNode<Task> node = this.TaskPriorityList.First; node != null; node = node.Next)
            {
                if (taskId == node.Value.TaskId)
                {
                    return node.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first task of the type in priority order, including a released one still in
        /// the list.
        /// </summary>
        public Task GetTask(TaskType targetTaskType)
        {
            for (LinkedListNode<Task> node = this.TaskPriorityList.First; node != null; node = node.Next)
            {
                if (targetTaskType == node.Value.TaskType)
                {
                    return node.Value;
                }
            }
            return null;
        }
    }
}
