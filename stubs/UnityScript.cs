// Stand-in for Unity's UnityScript runtime (UnityScript.Lang, Boo.Lang), which no registry serves:
// only the members that the converted scripts call.
using System;

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array array) { return array.Length; }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(float value) { return (int)value; }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object left, object right) { return Equals(left, right); }
	}
}
