/*
 * Holds a network client, an ID and an automation task type as read-only fields, set once in the
 * constructor.
 */
using System;
using IxtaVik;

namespace RenvaVex
{
    public class TaskSubscriber
    {
        public readonly INetClient NetClient;
        public readonly Guid ID;
        public readonly AutomationTaskType TaskType;

        public TaskSubscriber(INetClient netClient, Guid id, AutomationTaskType taskType)
        {
            NetClient = netClient;
            ID = id;
            TaskType = taskType;
        }
    }
}
