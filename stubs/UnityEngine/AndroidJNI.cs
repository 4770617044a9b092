// Stand-in for Unity's AndroidJNI bridge and for the host app's Android activity: a small class
// table, references to its classes and to the activity, and an activity that prints each call it gets
// (ads, share, more games, rate) instead of showing anything. Not Unity's or the app's code.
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
		// References: what each points at, and the frame a local one was made in (-1 for a global one).
		static readonly Dictionary<IntPtr, (IntPtr target, int frame)> refs = new Dictionary<IntPtr, (IntPtr, int)>();
		static int lastRef = 2000000;

		static IntPtr Handle(List<string> list, string entry, int offset)
		{
			if (!list.Contains(entry)) list.Add(entry);
			return (IntPtr)(list.IndexOf(entry) + offset);
		}

		static string Name(IntPtr handle, int offset) => names[(int)handle - offset];
		static string Class(IntPtr cls) => classes[(int)Target(cls) - 1];

		static IntPtr Ref(IntPtr target, int frame)
		{
			if (target == IntPtr.Zero) return target;
			refs[++lastRef] = (target, frame);
			return lastRef;
		}

		/// <summary>What a reference points at. A local reference lasts only for the frame it was made in,
		/// as each frame of the Android player is one call from Java; using it later, or a deleted global
		/// one, is an error (JNI aborts).</summary>
		static IntPtr Target(IntPtr handle)
		{
			if (handle == IntPtr.Zero) return handle;
			if (!refs.TryGetValue(handle, out var r) || r.frame >= 0 && r.frame != Engine.frame)
				throw new InvalidOperationException("JNI ERROR: stale or deleted reference " + handle);
			return r.target;
		}

		public static void AttachCurrentThread() { }
		public static IntPtr FindClass(string name) => Ref(Handle(classes, name, 1), Engine.frame);
		public static IntPtr NewGlobalRef(IntPtr obj) => Ref(Target(obj), -1);
		public static void DeleteGlobalRef(IntPtr obj) => refs.Remove(obj);
		public static IntPtr GetStaticFieldID(IntPtr cls, string name, string sig) => Handle(names, Class(cls) + "." + name, 1000);
		public static IntPtr GetMethodID(IntPtr cls, string name, string sig) => Handle(names, Class(cls) + " " + name + " " + sig, 1000);

		/// <summary>The Unity player's currentActivity field holds the host app's activity.</summary>
		public static IntPtr GetStaticObjectField(IntPtr cls, IntPtr field) =>
			Ref(Class(cls) == Player && Name(field, 1000) == Player + ".currentActivity" ? activity : IntPtr.Zero, Engine.frame);

		/// <summary>The host app is the game's own, so its activity is an instance of every class the
		/// game looks up outside Unity's own package.</summary>
		public static bool IsInstanceOf(IntPtr obj, IntPtr cls) =>
			Target(obj) == activity && !Class(cls).StartsWith("com/unity3d/");

		public static void CallVoidMethod(IntPtr obj, IntPtr method, jvalue[] args) => Call(obj, method, args);

		/// <summary>The activity answers false.</summary>
		public static bool CallBooleanMethod(IntPtr obj, IntPtr method, jvalue[] args)
		{
			Call(obj, method, args);
			return false;
		}

		static void Call(IntPtr obj, IntPtr method, jvalue[] args)
		{
			if (Target(obj) != activity) return;
			string[] m = Name(method, 1000).Split(' ');
			Engine.Print("activity " + m[1] + (m[2].StartsWith("(I)") ? " " + args[0].i : ""));
		}
	}
}
