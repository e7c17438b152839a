// Stand-in for Firebase Analytics (Firebase.Analytics.FirebaseAnalytics, Parameter): each call is printed as "[Analytics] ..." and recorded in FirebaseAnalytics.Logged.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public const string EventLogin = "login";
		/// <summary>Every call, as "event name k=v ..." or "property name=value".</summary>
		public static readonly List<string> Logged = new List<string>();

		public static void LogEvent(string name)
		{
			Log("event " + name);
		}

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			string line = "event " + name;
			foreach (Parameter p in parameters)
				line += " " + p.name + "=" + p.value;
			Log(line);
		}

		public static void SetUserProperty(string name, string property)
		{
			Log("property " + name + "=" + property);
		}

		static void Log(string line)
		{
			Logged.Add(line);
			Engine.Output("[Analytics] " + line);
		}
	}

	public class Parameter
	{
		internal string name;
		internal object value;

		public Parameter(string parameterName, string parameterValue) { name = parameterName; value = parameterValue; }

		public Parameter(string parameterName, long parameterValue) { name = parameterName; value = parameterValue; }
	}
}
