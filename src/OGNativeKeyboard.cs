using UnityEngine;

public class OGNativeKeyboard : Singleton<OGNativeKeyboard>, IOGNativeKeyboard
{
	#region Entire Framework Support

	/// <summary>
	/// Receives the keyboard's final text once, when the keyboard reports done.
	/// </summary>
	public delegate void OnKeyboardDoneEvent(string text);
	OnKeyboardDoneEvent m_onKeyboardDoneEvent;
	TouchScreenKeyboard m_keyboard;

	/// <summary>
	/// Opening again before the first keyboard finishes replaces both the keyboard and the
	/// callback, so only the latest caller is notified.
	/// </summary>
	public void OpenKeyboard(string text, OnKeyboardDoneEvent onKeyboardDoneEvent, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
	{
		m_onKeyboardDoneEvent = onKeyboardDoneEvent;
		m_keyboard = TouchScreenKeyboard.Open (text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	}

	/// <summary>
	/// Polls every frame; the keyboard and the callback are cleared before the callback runs so a
	/// done keyboard is handled exactly once.
	/// </summary>
	void Update()
	{
		if (m_keyboard != null && m_keyboard.done) {
			var resultString = m_keyboard.text;
			m_keyboard = null;

			if (m_onKeyboardDoneEvent != null) {
				// Cleared before invoking, so a callback that opens a new keyboard keeps its new
				// callback.
				OnKeyboardDoneEvent onKeyboardDoneEvent = m_onKeyboardDoneEvent;
				m_onKeyboardDoneEvent = null;
				onKeyboardDoneEvent (resultString);
			}
		}
	}
	#endregion


	#region Backdoor

	public void _ShowKeyboard()
	{
		OpenKeyboard ("Prefilled Text", _BackdoorSample_OnKeyboardDone);
	}
	
	void _BackdoorSample_OnKeyboardDone(string text)
	{
		if (OG.NativeHelper.LogEnabled)
			Debug.LogFormat ("<<<<< [CALLBACK] OGNativeHelperSample :: OnKeyboardDone callback received\nText=[{0}]\n\n", text);
	}
	
	#endregion
}
