/*
 * Native keyboard contract: opens a keyboard on given text and returns the input through a done
 * callback.
 */
using UnityEngine;

public interface IOGNativeKeyboard
{
	void OpenKeyboard(string text, OGNativeKeyboard.OnKeyboardDoneEvent onKeyboardDoneEvent,
		TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default,
		bool autocorrection = true, bool multiline = false, bool secure = false,
		bool alert = false, string textPlaceholder = "");
}
