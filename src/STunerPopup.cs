using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The developer's tuning popup: named values (play speed, torque, rotation, width, height) that the
/// game reads with GetFloat; a button "NAME_up" or "NAME_down" steps a value, btn_back closes.
/// </summary>
public class STunerPopup : OPopupScene
{
	public List<string> m_listNames;
	public List<float> m_listValues;
	public float m_step = 0.1f;
	public OLabel m_labelValues;
	public int m_isPlayModeFixed;

	/// <summary>
	/// Shows the values the scene set; a name not listed reads as 1.
	/// </summary>
	public void StartTuner()
	{
		ShowValues();
	}

	public float GetFloat(string valueName)
	{
		int index = m_listNames.IndexOf(valueName);
		return index < 0 ? 1f : m_listValues[index];
	}

	public override void OnEnable()
	{
		base.OnEnable();
		ShowValues();
	}

	void ShowValues()
	{
		string text = string.Empty;
		for (int i = 0; i < m_listNames.Count; i++)
		{
			text += m_listNames[i] + " " + m_listValues[i].ToString("0.00") + "\n";
		}
		m_labelValues.UpdateLabel(text);
	}

	public override void OnButtonUp(OButton button)
	{
		if (button.m_buttonId == "btn_back")
		{
			Singleton<OGameMgr>.Instance.HidePopup();
			return;
		}
		for (int i = 0; i < m_listNames.Count; i++)
		{
			if (button.m_buttonId == m_listNames[i] + "_up")
				m_listValues[i] += m_step;
			else if (button.m_buttonId == m_listNames[i] + "_down")
				m_listValues[i] -= m_step;
		}
		ShowValues();
	}

	public override void OnKeycodeEscape()
	{
		Singleton<OGameMgr>.Instance.HidePopup();
	}
}
