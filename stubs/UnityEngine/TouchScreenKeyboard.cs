// Part of the Unity engine stand-in (not the engine): the on-screen keyboard, typed into by the Host.
namespace UnityEngine
{
	public sealed class TouchScreenKeyboard
	{
		static TouchScreenKeyboard open;

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; private set; }

		TouchScreenKeyboard(string text)
		{
			this.text = text ?? "";
			active = true;
		}

		/// <summary>
		/// Every argument but text is ignored here; Unity uses them to choose the kind of keyboard
		/// shown.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			open = new TouchScreenKeyboard(text);
			return open;
		}

		internal static void HostType(string text)
		{
			if (open == null || !open.active) return;
			open.text = text ?? "";
			open.done = true;
			open.active = false;
			open = null;
		}

		internal static void Reset() { open = null; }
	}

	public enum TouchScreenKeyboardType
	{
		EmailAddress = 7
	}
}
