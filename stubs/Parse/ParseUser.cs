// Stand-in for the Parse SDK's ParseUser: sign-up and log-in against the users kept in memory for the run (ParseStore).
// A log-in with an unknown name or a wrong password fails with ParseException ObjectNotFound, a sign-up with a name
// already taken fails with UsernameTaken. CurrentUser is the one signed up or logged in last, until LogOut.

namespace Parse
{
	public class ParseUser : ParseObject
	{
		internal const string CLASS_NAME = "_User";

		private static ParseUser m_oCurrentUser = null;
		private string m_sPassword;

		public ParseUser() : base(CLASS_NAME) { }

		public static ParseUser CurrentUser { get { return m_oCurrentUser; } }

		public string Username
		{
			get { return ContainsKey("username") ? (string)this["username"] : null; }
			set { this["username"] = value; }
		}

		public string Password
		{
			set { m_sPassword = value; }
		}

		public ParseTask SignUpAsync()
		{
			lock (ParseStore.Lock)
			{
				if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(m_sPassword))
					return ParseTask.Failed(new ParseException(ParseException.ErrorCode.OtherCause, "A user needs a name and a password"));
				if (Find(Username) != null)
					return ParseTask.Failed(new ParseException(ParseException.ErrorCode.UsernameTaken, "username " + Username + " already taken"));
				ParseStore.Save(this);
			}
			m_oCurrentUser = this;
			return ParseTask.Done();
		}

		public static ParseTask<ParseUser> LogInAsync(string username, string password)
		{
			ParseUser oUser = Find(username);
			if (oUser == null || oUser.m_sPassword != password)
				return ParseTask<ParseUser>.Failed(new ParseException(ParseException.ErrorCode.ObjectNotFound, "invalid login parameters"));
			m_oCurrentUser = oUser;
			return ParseTask<ParseUser>.Done(oUser);
		}

		public static void LogOut()
		{
			m_oCurrentUser = null;
		}

		internal override void CopyFrom(ParseObject other)
		{
			base.CopyFrom(other);
			ParseUser oUser = other as ParseUser;
			if (oUser != null)
				m_sPassword = oUser.m_sPassword;
		}

		/// <summary>A copy of the saved user of that name, or null.</summary>
		private static ParseUser Find(string username)
		{
			foreach (ParseObject oRow in ParseStore.All(CLASS_NAME))
				if (oRow is ParseUser && ((ParseUser)oRow).Username == username)
					return (ParseUser)oRow;
			return null;
		}
	}
}
