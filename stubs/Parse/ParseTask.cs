// Stand-in for the Task that the Parse SDK for Unity hands back. The game's server is not here, so every Parse call is
// already finished when it returns; these tasks are plain System.Threading.Tasks tasks that are complete, and their
// ContinueWith(action) runs the action at once on the calling thread (as the frame loop's thread is the only one that
// should touch the game), where the stock ContinueWith would run it on the thread pool. As with the stock ContinueWith,
// an exception thrown by the action is not rethrown but ends up in the returned task (and is logged with
// Debug.LogException).
using System;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseTask : Task
	{
		internal ParseTask(Action body) : base(body) { RunSynchronously(); }

		internal static ParseTask Done() { return new ParseTask(() => { }); }
		internal static ParseTask Failed(Exception e) { return new ParseTask(() => { throw e; }); }

		public new Task ContinueWith(Action<Task> continuationAction)
		{
			return ParseTasks.RunNow(() => continuationAction(this));
		}
	}

	public class ParseTask<T> : Task<T>
	{
		internal ParseTask(Func<T> body) : base(body) { RunSynchronously(); }

		internal static ParseTask<T> Done(T result) { return new ParseTask<T>(() => result); }
		internal static ParseTask<T> Failed(Exception e) { return new ParseTask<T>(() => { throw e; }); }

		public new Task ContinueWith(Action<Task<T>> continuationAction)
		{
			return ParseTasks.RunNow(() => continuationAction(this));
		}
	}

	internal static class ParseTasks
	{
		internal static Task RunNow(Action action)
		{
			try
			{
				action();
				return Task.CompletedTask;
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogException(e);
				return Task.FromException(e);
			}
		}
	}
}
