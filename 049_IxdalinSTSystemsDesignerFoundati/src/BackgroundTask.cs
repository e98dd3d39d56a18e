/*
 * Bundles the callbacks for one unit of background work: a required action plus optional finalizer
 * and failure handlers, each given the task itself.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class BackgroundTask
{
	public Action<BackgroundTask> TaskAction { get; private set; }

	public Action<BackgroundTask> TaskFinalizer { get; private set; }

	public Action<BackgroundTask> TaskFailed { get; private set; }

	public BackgroundTask(Action<BackgroundTask> taskAction)
		: this(taskAction, null, null)
	{
	}

	public BackgroundTask(Action<BackgroundTask> taskAction, Action<BackgroundTask> finalizer, Action<BackgroundTask> failed)
	{
		// Only the action is checked here, so TaskFinalizer and TaskFailed may be null.
		if (taskAction == null)
		{
			throw new ArgumentNullException("taskAction");
		}

		TaskAction = taskAction;
		TaskFinalizer = finalizer;
		TaskFailed = failed;
	}
}
