// Stand-in for Unity's UI components (UnityEngine.UI): what they hold, nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;
	}

	public class Slider : Behaviour
	{
		public class SliderEvent
		{
			private List<Action<float>> listeners = new List<Action<float>> ();

			public void AddListener (Action<float> listener)
			{
				listeners.Add (listener);
			}

			public void Invoke (float value)
			{
				foreach (Action<float> listener in listeners) {
					listener (value);
				}
			}
		}

		public SliderEvent onValueChanged = new SliderEvent ();
		private float current;

		// A new value runs the listeners, as moving the slider does.
		public float value {
			get { return current; }
			set {
				if (value != current) {
					current = value;
					onValueChanged.Invoke (value);
				}
			}
		}
	}
}
