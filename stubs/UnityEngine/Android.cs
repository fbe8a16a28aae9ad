// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable):
// not Unity. There is no Java VM here: a class resolves to no raw class, and every Java call is
// refused, so a licence check through it never succeeds.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public IntPtr GetRawClass() => IntPtr.Zero;
		public IntPtr GetRawObject() => IntPtr.Zero;

		Exception Refused(string member) => new AndroidJavaException("No Java VM: " + className + "." + member + " is refused");

		public void Call(string methodName, params object[] args) => throw Refused(methodName);
		public T Call<T>(string methodName, params object[] args) => throw Refused(methodName);
		public T Get<T>(string fieldName) => throw Refused(fieldName);
		public T GetStatic<T>(string fieldName) => throw Refused(fieldName);
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
