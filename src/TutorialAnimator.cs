using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorial pages: PlayTutorial shows the page of the current phase and hides the others (a phase
/// outside the list hides all), popping the shown page in.
/// </summary>
public class TutorialAnimator : MonoBehaviour
{
	public int tutorialPhase;
	public List<GameObject> m_listPages;

	public void PlayTutorial()
	{
		CancelAll();
		int count = 0;
		foreach (GameObject page in m_listPages)
		{
			page.SetActive(count == tutorialPhase);
			if (count == tutorialPhase)
			{
				page.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
				LeanTween.scale(page, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBounce);
			}
			count++;
		}
	}

	public void CancelAll()
	{
		foreach (GameObject page in m_listPages)
		{
			LeanTween.cancel(page);
			page.transform.localScale = Vector3.one;
		}
	}
}
