// Stand-in for the Parse SDK's ParseObject. The game's server is not here: saved objects are kept in memory for the run
// (ParseStore), as copies, so a query gives back what was saved and later changes to a local object are not seen until it
// is saved again. Every call returns a task that is already finished (see ParseTask).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Parse
{
	public class ParseObject
	{
		private readonly string m_sClassName;
		internal Dictionary<string, object> m_oFields = new Dictionary<string, object>();

		public ParseObject(string className)
		{
			m_sClassName = className;
		}

		public string ClassName { get { return m_sClassName; } }
		public string ObjectId { get; internal set; }
		public DateTime? CreatedAt { get; internal set; }
		public DateTime? UpdatedAt { get; internal set; }
		public ParseACL ACL { get; set; }

		public object this[string key]
		{
			get
			{
				object oValue;
				if (!m_oFields.TryGetValue(key, out oValue))
					throw new KeyNotFoundException("Key \"" + key + "\" not found in " + m_sClassName);
				return oValue;
			}
			set { m_oFields[key] = value; }
		}

		public bool ContainsKey(string key)
		{
			return m_oFields.ContainsKey(key);
		}

		/// <summary>The field's value as T; numbers are converted (a long read as int), a missing key throws.</summary>
		public T Get<T>(string key)
		{
			object oValue = this[key];
			if (oValue == null)
			{
				if (default(T) == null)
					return default(T);
				throw new InvalidCastException("Key \"" + key + "\" is null and cannot be read as " + typeof(T).Name);
			}
			if (oValue is T)
				return (T)oValue;
			if (oValue is IConvertible)
				return (T)Convert.ChangeType(oValue, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), CultureInfo.InvariantCulture);
			throw new InvalidCastException("Key \"" + key + "\" holds a " + oValue.GetType().Name + ", not a " + typeof(T).Name);
		}

		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(className);
		}

		public ParseTask SaveAsync()
		{
			ParseStore.Save(this);
			return ParseTask.Done();
		}

		public ParseTask DeleteAsync()
		{
			ParseStore.Delete(this);
			return ParseTask.Done();
		}

		/// <summary>A copy with the same class, id, dates and fields (the values themselves are shared).</summary>
		internal ParseObject Copy()
		{
			ParseObject oCopy = m_sClassName == ParseUser.CLASS_NAME ? new ParseUser() : new ParseObject(m_sClassName);
			oCopy.CopyFrom(this);
			return oCopy;
		}

		internal virtual void CopyFrom(ParseObject other)
		{
			ObjectId = other.ObjectId;
			CreatedAt = other.CreatedAt;
			UpdatedAt = other.UpdatedAt;
			ACL = other.ACL;
			m_oFields = new Dictionary<string, object>(other.m_oFields);
		}

		/// <summary>The value a query filters and sorts by: a field, or objectId/createdAt/updatedAt.</summary>
		internal object ValueFor(string key)
		{
			switch (key)
			{
				case "objectId": return ObjectId;
				case "createdAt": return CreatedAt;
				case "updatedAt": return UpdatedAt;
			}
			object oValue;
			m_oFields.TryGetValue(key, out oValue);
			return oValue;
		}

		public override string ToString()
		{
			return m_sClassName + " " + ObjectId;
		}
	}

	/// <summary>The in-memory server: the saved copies of every class, and the users' passwords.</summary>
	internal static class ParseStore
	{
		internal static readonly object Lock = new object();
		private static readonly Dictionary<string, List<ParseObject>> m_oClasses = new Dictionary<string, List<ParseObject>>();
		private static readonly Random m_oRandom = new Random();
		private static DateTime m_oLastStamp = DateTime.MinValue;

		internal static void Save(ParseObject obj)
		{
			lock (Lock)
			{
				DateTime oNow = DateTime.UtcNow;
				// Strictly increasing, so sorting by updatedAt follows the order of the saves.
				if (oNow <= m_oLastStamp)
					oNow = m_oLastStamp.AddTicks(1);
				m_oLastStamp = oNow;
				if (obj.ObjectId == null)
				{
					obj.ObjectId = NewId();
					obj.CreatedAt = oNow;
				}
				obj.UpdatedAt = oNow;
				List<ParseObject> oRows = Rows(obj.ClassName);
				oRows.RemoveAll(row => row.ObjectId == obj.ObjectId);
				oRows.Add(obj.Copy());
			}
		}

		internal static void Delete(ParseObject obj)
		{
			lock (Lock)
			{
				if (obj.ObjectId != null)
					Rows(obj.ClassName).RemoveAll(row => row.ObjectId == obj.ObjectId);
			}
		}

		/// <summary>Copies of the saved objects of a class.</summary>
		internal static List<ParseObject> All(string className)
		{
			lock (Lock)
				return Rows(className).ConvertAll(row => row.Copy());
		}

		internal static void Clear()
		{
			lock (Lock)
				m_oClasses.Clear();
		}

		private static List<ParseObject> Rows(string className)
		{
			List<ParseObject> oRows;
			if (!m_oClasses.TryGetValue(className, out oRows))
			{
				oRows = new List<ParseObject>();
				m_oClasses[className] = oRows;
			}
			return oRows;
		}

		private static string NewId()
		{
			const string CHARS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
			char[] aId = new char[10];
			for (int i = 0; i < aId.Length; i++)
				aId[i] = CHARS[m_oRandom.Next(CHARS.Length)];
			return new string(aId);
		}
	}
}
