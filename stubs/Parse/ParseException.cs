// Stand-in for the Parse SDK's ParseException: the error of a failed Parse task (Code and Message).
using System;

namespace Parse
{
	public class ParseException : Exception
	{
		public enum ErrorCode
		{
			OtherCause = -1,
			ObjectNotFound = 101,
			ScriptFailed = 141,
			UsernameTaken = 202
		}

		public ParseException(ErrorCode code, string message) : base(message)
		{
			Code = code;
		}

		public ErrorCode Code { get; private set; }
	}
}
