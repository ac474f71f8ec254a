// Stand-in for Unity's UI (UnityEngine.UI), not Unity: a Text and a Slider that print what they show.
using System;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		string shown;
		public string text { get { return shown; } set { shown = value; Console.WriteLine(name + ": " + value); } }
	}

	public class Slider : Behaviour {
		float shown;
		public float value { get { return shown; } set { shown = Math.Clamp(value, 0f, 1f); Console.WriteLine(name + ": " + shown); } }
	}
}
