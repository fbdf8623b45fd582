// Stand-in for Behavior Designer (BehaviorTree, tasks): no tree is loaded, so no task listens to events.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public class Behavior : MonoBehaviour
	{
		public void SendEvent<T>(string name, T arg1) { }
	}

	public class BehaviorTree : Behavior { }
}

namespace BehaviorDesigner.Runtime.Tasks
{
	public enum TaskStatus { Success }

	[AttributeUsage(AttributeTargets.Class)]
	public class TaskCategoryAttribute : Attribute
	{
		public TaskCategoryAttribute(string category) { }
	}

	public abstract class Task
	{
		public Behavior Owner;
		public virtual void OnStart() { }
		public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
	}

	public abstract class Action : Task { }
}
