// Stand-in for the Parse SDK's ParseCloud. The game's cloud code lives on its server, which is not here, so a call fails
// as a server without that function would (ParseException ScriptFailed), and the game takes its own "nothing came" path.
// Test-facing additions (not Parse API): Register(name, answer) makes CallFunctionAsync(name, ...) answer with what
// answer(parameters) returns (an exception thrown by it fails the task); Reset() forgets the registered answers, every
// object and user kept in memory, and the current user.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Parse
{
	public static class ParseCloud
	{
		private static readonly Dictionary<string, Func<IDictionary<string, object>, object>> m_oAnswers =
			new Dictionary<string, Func<IDictionary<string, object>, object>>();

		public static ParseTask<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
		{
			Func<IDictionary<string, object>, object> oAnswer;
			lock (m_oAnswers)
				m_oAnswers.TryGetValue(name, out oAnswer);
			if (oAnswer == null)
				return ParseTask<T>.Failed(new ParseException(ParseException.ErrorCode.ScriptFailed, "function not found: " + name));
			try
			{
				object oResult = oAnswer(parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters));
				if (oResult == null || oResult is T)
					return ParseTask<T>.Done((T)oResult);
				return ParseTask<T>.Done((T)Convert.ChangeType(oResult, typeof(T), CultureInfo.InvariantCulture));
			}
			catch (ParseException e)
			{
				return ParseTask<T>.Failed(e);
			}
			catch (Exception e)
			{
				return ParseTask<T>.Failed(new ParseException(ParseException.ErrorCode.ScriptFailed, e.Message));
			}
		}

		/// <summary>Test-facing: the answer of the cloud function of that name (null removes it).</summary>
		public static void Register(string name, Func<IDictionary<string, object>, object> answer)
		{
			lock (m_oAnswers)
			{
				if (answer == null)
					m_oAnswers.Remove(name);
				else
					m_oAnswers[name] = answer;
			}
		}

		/// <summary>Test-facing: forgets the registered answers, the objects and users kept in memory, and the current user.</summary>
		public static void Reset()
		{
			lock (m_oAnswers)
				m_oAnswers.Clear();
			ParseStore.Clear();
			ParseUser.LogOut();
		}
	}
}
