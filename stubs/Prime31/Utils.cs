// Stand-in for Prime31's Utils (logObject debug dump) and the ZestKit namespace that InterimScreen imports (a namespace reaches another assembly only through a type, hence the empty ZestKit class).
using System.Collections;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			if (obj is IEnumerable list && !(obj is string))
			{
				foreach (object item in list)
					Debug.Log(item);
			}
			else
				Debug.Log(obj);
		}
	}
}

namespace Prime31.ZestKit
{
	public static class ZestKit
	{
	}
}
