// Stand-in for the Parse SDK's ParseACL: kept with the object, not enforced (there is one player here).
namespace Parse
{
	public class ParseACL
	{
		public ParseACL() { }

		public ParseACL(ParseUser owner)
		{
			Owner = owner;
		}

		public ParseUser Owner { get; private set; }
		public bool PublicReadAccess { get; set; }
		public bool PublicWriteAccess { get; set; }
	}
}
