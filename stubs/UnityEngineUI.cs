// Stand-in for the Unity engine's UI types (UnityEngine.UI), written from what src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = string.Empty;
	}

	public class Slider : Component {
		public float value;
	}

	public class Toggle : Component {
		public class ToggleEvent {
			private readonly List<Action<bool>> listeners = new List<Action<bool>>();

			public void AddListener(Action<bool> call) { listeners.Add(call); }

			internal void Invoke(bool value) {
				foreach (Action<bool> call in listeners) call(value);
			}
		}

		public ToggleEvent onValueChanged = new ToggleEvent();
		private bool on;

		/// <summary>A change of value calls the listeners.</summary>
		public bool isOn {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
