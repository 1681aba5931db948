// Stand-in for Unity's AndroidJNI: static int fields of a current device (android.os.Build$VERSION.SDK_INT is 34); records the lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		static readonly Dictionary<string, int> staticIntFields = new Dictionary<string, int>
		{
			{ "android.os.Build$VERSION.SDK_INT", 34 }
		};

		// Classes and fields looked up, in order; a handle is its index here plus one.
		public static readonly List<string> classes = new List<string>();
		public static readonly List<string> fields = new List<string>();

		public static IntPtr FindClass(string name)
		{
			classes.Add(name);
			return new IntPtr(classes.Count);
		}

		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
		{
			fields.Add(classes[(int)clazz - 1] + "." + name);
			return new IntPtr(fields.Count);
		}

		public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
		{
			int value;
			staticIntFields.TryGetValue(fields[(int)fieldID - 1], out value);
			return value;
		}
	}
}
