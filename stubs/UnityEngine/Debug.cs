// Stand-in for UnityEngine's Debug: every log line goes to Engine.Output (and Application.logMessageReceived).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Engine.Output?.Invoke(text);
			Application.RaiseLog(text, type);
		}

		public static void Log(object message) { Write(message, LogType.Log); }

		public static void LogWarning(object message) { Write(message, LogType.Warning); }

		public static void LogError(object message) { Write(message, LogType.Error); }

		public static void LogException(Exception exception) { Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception); }
	}
}
