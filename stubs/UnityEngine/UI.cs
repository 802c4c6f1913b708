// Stand-in for the Unity engine's UI: the text, button and drop-down parts the scenes use.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
	}

	public class Dropdown : Behaviour
	{
		public List<OptionData> options = new List<OptionData>();
		public int value;

		/// <summary>
		/// The caption would show options[value]; nothing is drawn here.
		/// </summary>
		public void RefreshShownValue()
		{
		}

		public class OptionData
		{
			public string text;

			public OptionData(string text)
			{
				this.text = text;
			}
		}
	}
}
