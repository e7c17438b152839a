// Stand-in for UnityEngine.UI's controls: Selectable, ColorBlock, Button, Slider, Toggle, InputField and Dropdown. State only.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color pressedColor { get; set; }

		public static ColorBlock defaultColorBlock => new ColorBlock { pressedColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 1f) };
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
		public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;

		/// <summary>The Image on this object (the target graphic, as the editor sets it up).</summary>
		public Image image { get => GetComponent<Image>(); }
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		float current, max = 1f;
		public float maxValue { get { return max; } set { max = value; this.value = current; } }

		/// <summary>Kept within [0, maxValue], also when that changes, like Unity.</summary>
		public float value
		{
			get { return current; }
			set { current = Mathf.Clamp(value, Mathf.Min(0f, max), Mathf.Max(0f, max)); }
		}
	}

	public class Toggle : Selectable
	{
		public bool isOn { get; set; }
	}

	public class InputField : Selectable
	{
		string current = "";
		public string text { get { return current; } set { current = value ?? ""; } }
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text { get; set; }
		}

		int current;
		public List<OptionData> options { get; } = new List<OptionData>();

		/// <summary>Kept within the option indices, like Unity (ignored while there are no options).</summary>
		public int value { get { return current; } set { if (options.Count > 0) current = Mathf.Clamp(value, 0, options.Count - 1); } }

		public void AddOptions(List<OptionData> items) { options.AddRange(items); }
		public void ClearOptions() { options.Clear(); current = 0; }
		public void RefreshShownValue() { }
	}
}
