// Stand-in for UnityEngine's Debug: every log line goes to Engine.Output.
namespace UnityEngine
{
	public static class Debug
	{
		static void Write(object message)
		{
			Engine.Output?.Invoke(message == null ? "Null" : message.ToString());
		}

		public static void Log(object message) { Write(message); }

		public static void LogWarning(object message) { Write(message); }

		public static void LogError(object message) { Write(message); }
	}
}
