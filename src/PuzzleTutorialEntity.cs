/*
 * Chains tutorials: disabling this object switches on NextTutorial, if one is set.
 */
using UnityEngine;

public class PuzzleTutorialEntity : MonoBehaviour {

	public GameObject NextTutorial;
	void OnDisable()
	{
		if (NextTutorial)
		{
			NextTutorial.SetActive(true);
		}
	} 
}
