// Stand-in for Unity's AndroidJNI bridge and for the host app's Android activity: a small class
// table, and an activity that prints each call it gets (ads, share, more games, rate) instead of
// showing anything. Not Unity's or the app's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct jvalue
	{
		public int i;
	}

	public static class AndroidJNI
	{
		const string Player = "com/unity3d/player/UnityPlayer";
		// Handles: classes, fields and methods are indexes into these lists, plus an offset.
		static readonly List<string> classes = new List<string> { Player };
		static readonly List<string> names = new List<string>();
		static readonly IntPtr activity = (IntPtr)1000000;

		static IntPtr Handle(List<string> list, string entry, int offset)
		{
			if (!list.Contains(entry)) list.Add(entry);
			return (IntPtr)(list.IndexOf(entry) + offset);
		}

		static string Name(IntPtr handle, int offset) => names[(int)handle - offset];

		public static void AttachCurrentThread() { }
		public static IntPtr FindClass(string name) => Handle(classes, name, 1);
		public static IntPtr GetStaticFieldID(IntPtr cls, string name, string sig) => Handle(names, classes[(int)cls - 1] + "." + name, 1000);
		public static IntPtr GetMethodID(IntPtr cls, string name, string sig) => Handle(names, name + " " + sig, 1000);

		/// <summary>The Unity player's currentActivity field holds the host app's activity.</summary>
		public static IntPtr GetStaticObjectField(IntPtr cls, IntPtr field) =>
			Name(field, 1000) == Player + ".currentActivity" ? activity : IntPtr.Zero;

		/// <summary>The host app is the game's own, so its activity is an instance of every class the
		/// game looks up outside Unity's own package.</summary>
		public static bool IsInstanceOf(IntPtr obj, IntPtr cls) =>
			obj == activity && !classes[(int)cls - 1].StartsWith("com/unity3d/");

		public static void CallVoidMethod(IntPtr obj, IntPtr method, jvalue[] args) => Call(obj, method, args);

		/// <summary>The activity answers false.</summary>
		public static bool CallBooleanMethod(IntPtr obj, IntPtr method, jvalue[] args)
		{
			Call(obj, method, args);
			return false;
		}

		static void Call(IntPtr obj, IntPtr method, jvalue[] args)
		{
			if (obj != activity) return;
			string[] m = Name(method, 1000).Split(' ');
			Engine.Print("activity " + m[0] + (m[1].StartsWith("(I)") ? " " + args[0].i : ""));
		}
	}
}
