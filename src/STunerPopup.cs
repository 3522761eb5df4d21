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

	readonly Dictionary<string, float> m_values = new Dictionary<string, float>();

	/// <summary>
	/// Takes the tuned values from the lists set in the scene; a name not listed reads as 1.
	/// </summary>
	public void StartTuner()
	{
		m_values.Clear();
		for (int i = 0; i < m_listNames.Count; i++)
		{
			m_values[m_listNames[i]] = m_listValues[i];
		}
	}

	public float GetFloat(string valueName)
	{
		float value;
		return m_values.TryGetValue(valueName, out value) ? value : 1f;
	}

	public override void OnEnable()
	{
		base.OnEnable();
		ShowValues();
	}

	void ShowValues()
	{
		string text = string.Empty;
		foreach (KeyValuePair<string, float> pair in m_values)
		{
			text += pair.Key + " " + pair.Value.ToString("0.00") + "\n";
		}
		if (m_labelValues != null)
		{
			m_labelValues.UpdateLabel(text);
		}
	}

	public override void OnButtonUp(OButton button)
	{
		if (button.m_buttonId == "btn_back")
		{
			Singleton<OGameMgr>.Instance.HidePopup();
			return;
		}
		foreach (string valueName in m_listNames)
		{
			if (button.m_buttonId == valueName + "_up")
				m_values[valueName] = GetFloat(valueName) + m_step;
			else if (button.m_buttonId == valueName + "_down")
				m_values[valueName] = GetFloat(valueName) - m_step;
		}
		ShowValues();
	}

	public override void OnKeycodeEscape()
	{
		Singleton<OGameMgr>.Instance.HidePopup();
	}
}
