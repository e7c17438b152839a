// Stand-in for UnityEngine.UI's controls: Selectable, ColorBlock, Button, Slider, Toggle, InputField and Dropdown. State only; the player presses a button by invoking its onClick.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color disabledColor { get; set; }
		public float colorMultiplier { get; set; }
		public float fadeDuration { get; set; }

		public static ColorBlock defaultColorBlock => new ColorBlock
		{
			normalColor = Color.white,
			highlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f),
			pressedColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 1f),
			disabledColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 0.5019608f),
			colorMultiplier = 1f,
			fadeDuration = 0.1f
		};
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
		public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
		public Graphic targetGraphic { get; set; }

		/// <summary>The target graphic as an Image; unset, it is the Image on this object (as the editor sets it up).</summary>
		public Image image { get => targetGraphic as Image ?? GetComponent<Image>(); set => targetGraphic = value; }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		float current, min, max = 1f;
		bool whole;
		public float minValue { get { return min; } set { min = value; this.value = current; } }
		public float maxValue { get { return max; } set { max = value; this.value = current; } }
		public bool wholeNumbers { get { return whole; } set { whole = value; this.value = current; } }

		/// <summary>Kept within [minValue, maxValue] (rounded when wholeNumbers), also when those change, like Unity.</summary>
		public float value
		{
			get { return current; }
			set
			{
				float v = Mathf.Clamp(value, Mathf.Min(min, max), Mathf.Max(min, max));
				current = whole ? (float)System.Math.Round(v) : v;
			}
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
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public string text { get; set; }
			public Sprite image { get; set; }
		}

		int current;
		public List<OptionData> options { get; set; } = new List<OptionData>();

		/// <summary>Kept within the option indices, like Unity (ignored while there are no options).</summary>
		public int value { get { return current; } set { if (options.Count > 0) current = Mathf.Clamp(value, 0, options.Count - 1); } }

		/// <summary>Stand-in only: the caption text Unity would show (the chosen option's text).</summary>
		public string shownText { get; private set; }

		public void AddOptions(List<OptionData> items) { options.AddRange(items); RefreshShownValue(); }
		public void AddOptions(List<string> items) { foreach (string s in items) options.Add(new OptionData(s)); RefreshShownValue(); }
		public void ClearOptions() { options.Clear(); current = 0; RefreshShownValue(); }
		public void RefreshShownValue() { shownText = current < options.Count ? options[current].text : ""; }
	}
}
