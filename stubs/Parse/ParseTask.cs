// Stand-in for the Task that the Parse SDK for Unity hands back. The game's server is not here, so every Parse call is
// already finished when it returns; these tasks are plain System.Threading.Tasks tasks that are complete. Their
// ContinueWith(action) runs the action at the next frame, on the frame loop's thread (the only one that should touch the
// game), as the answer of a real server comes some time after the call (the stock ContinueWith would run it on the thread
// pool): the game sets its flags after starting a call and polls them from coroutines. As with the stock ContinueWith,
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
			return ParseTasks.RunLater(() => continuationAction(this));
		}
	}

	public class ParseTask<T> : Task<T>
	{
		internal ParseTask(Func<T> body) : base(body) { RunSynchronously(); }

		internal static ParseTask<T> Done(T result) { return new ParseTask<T>(() => result); }
		internal static ParseTask<T> Failed(Exception e) { return new ParseTask<T>(() => { throw e; }); }

		public new Task ContinueWith(Action<Task<T>> continuationAction)
		{
			return ParseTasks.RunLater(() => continuationAction(this));
		}
	}

	internal static class ParseTasks
	{
		internal static Task RunLater(Action action)
		{
			TaskCompletionSource<bool> oDone = new TaskCompletionSource<bool>();
			UnityEngine.Engine.Post(() =>
			{
				try
				{
					action();
					oDone.SetResult(true);
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogException(e);
					oDone.SetException(e);
				}
			});
			return oDone.Task;
		}
	}
}
