/*
 * Switches the dance bar's characters, triggers, cameras and animators on and off, depending on
 * whether the Home_WifeToDanceClub task is assigned. Start caches Animator components and sets the
 * opening layout. ResetCharacters lays the scene out again after an activity, hiding every
 * talking, dancing and drinking variant first. The other public methods toggle one indexed entry
 * of an array, or every entry, and both Start and ResetCharacters randomly show each dummy.
 */
using UnityEngine;

public class DanceBarCharacterManager : MonoBehaviour 
{
	public GameObject Player;
	public GameObject TalkingPlayer;
	public GameObject TalkingWithWifePlayer;
	public GameObject Wife;
	public GameObject TalkingWife;
	public GameObject Girl;
	public GameObject GirlTrigger;
	public GameObject DrinkTrigger;
	public GameObject DanceTrigger;
	public GameObject DancingWife;
	public GameObject DancingGirl;
	public GameObject DrinkingWife;
	public GameObject DrinkingGirl;
	public GameObject DancingPlayer;
	public GameObject DrinkingPlayer;
	public GameObject ExitTrigger;
	public GameObject[] Dummies;

	public Animator TalkingPlayerAnimator;
	public Animator GirlAnimator;
	public Animator TalkingWithWifeAnimator;
	public Animator TalkingWifeAnimator;

	public GameObject[] ActivityGirls;
	public GameObject[] TalkingPlayerWithGirl;
	public Camera[] PlayerGirlCamera;
	public GameObject[] DancingGirls;
	public GameObject[] DrinkingGirls;
	public GameObject[] GirlsTrigger;

	public Animator[] ActivityGirlsAnimator;
	public Animator[] PlayerWithGirlAnimator;

	void Start() 
	{
		// Each array is sized to match its source array so that the loops at the end of Start can
		// fill one Animator per object, by position.
		ActivityGirlsAnimator = new Animator[ActivityGirls.Length];
		PlayerWithGirlAnimator = new Animator[TalkingPlayerWithGirl.Length];
		TalkingPlayerAnimator = TalkingPlayer.GetComponent<Animator> ();
		GirlAnimator = Girl.GetComponent<Animator> ();
		TalkingWithWifeAnimator = TalkingWithWifePlayer.GetComponent<Animator> ();
		TalkingWifeAnimator = TalkingWife.GetComponent<Animator> ();
		// If a task other than Home_WifeToDanceClub is assigned, neither branch runs and the
		// triggers and wife keep whatever state the scene gave them.
		if (Constants.isTaskAssigned) 
		{
			if (Constants.currentTask == TaskName.Home_WifeToDanceClub) 
			{
				DrinkTrigger.SetActive (true);
				DanceTrigger.SetActive (true);
				SetGirlsTriggers (false);
				Wife.SetActive (true);
				ExitTrigger.SetActive (false);
			}
		} 
		else 
		{
			DrinkTrigger.SetActive (false);
			DanceTrigger.SetActive (false);
			Wife.SetActive (false);
		}
		for (int i = 0; i < Dummies.Length; i++) 
		{
			// Random.Range with int arguments excludes the upper bound, so it returns 0 or 1 and
			// each dummy has an even chance of being shown.
			if (Random.Range (0, 2) == 1) 
			{
				Dummies [i].SetActive (true);
			} 
			else 
			{
				Dummies [i].SetActive (false);
			}
		}
		for (int i = 0; i < PlayerWithGirlAnimator.Length; i++) 
		{
			PlayerWithGirlAnimator [i] = TalkingPlayerWithGirl [i].GetComponent <Animator> ();;
		}
		for (int i = 0; i < ActivityGirlsAnimator.Length; i++) 
		{
			ActivityGirlsAnimator [i] = ActivityGirls [i].GetComponent <Animator> ();;
		}
	}
	
	void Update()
	{
		
	}
	public void ResetCharacters()
	{
		for (int i = 0; i < GirlsTrigger.Length; i++) 
		{
			// Only the first child of each girl trigger is re-enabled, and triggers without
			// children are left unchanged.
			if (GirlsTrigger [i].transform.childCount > 0) 
			{
				GirlsTrigger [i].transform.GetChild(0).gameObject.SetActive (true);
			}
		}
		// The girls are shown first, and the task branch below can hide them again with
		// SetGirls(false).
		SetGirls (true);
		SetCamera (false);
		SetAllDancingGirl (false);
		SetAllDrinkingGirls (false);
		SetTalkingPlayerWithGirl(false);
		DancingGirl.SetActive (false);
		DancingWife.SetActive (false);
		DancingPlayer.SetActive (false);
		DrinkingGirl.SetActive (false);
		DrinkingWife.SetActive (false);
		DrinkingPlayer.SetActive (false);
		TalkingPlayer.SetActive (false);
		TalkingWithWifePlayer.SetActive (false);
		TalkingWife.SetActive (false);
		if (Constants.isTaskAssigned) 
		{
			if (Constants.currentTask == TaskName.Home_WifeToDanceClub) 
			{
				DrinkTrigger.SetActive (true);
				if (DrinkTrigger.transform.childCount > 0) 
				{
					DrinkTrigger.transform.GetChild(0).gameObject.SetActive (true);
				}
				DanceTrigger.SetActive (true);
				if (DanceTrigger.transform.childCount > 0) 
				{
					DanceTrigger.transform.GetChild(0).gameObject.SetActive (true);
				}
				Wife.SetActive (true);
				SetGirls (false);
				SetGirlsTriggers (false);
				GirlTrigger.SetActive (false);
				ExitTrigger.SetActive (false);
			}
		} 
		else 
		{
			SetGirls (true);
			ExitTrigger.SetActive (true);
			DrinkTrigger.SetActive (false);
			DanceTrigger.SetActive (false);
			Wife.SetActive (false);
		}
		for (int i = 0; i < Dummies.Length; i++) 
		{
			if (Random.Range (0, 2) == 1) 
			{
				Dummies [i].SetActive (true);
			} 
			else 
			{
				Dummies [i].SetActive (false);
			}
		}
	}
	/// <summary>
	/// Hides every talking-with-girl object, whatever value is passed.
	/// </summary>
	public void SetTalkingPlayerWithGirl(bool value)
	{
		for (int i = 0; i < TalkingPlayerWithGirl.Length; i++) 
		{
			TalkingPlayerWithGirl[i].SetActive (false);
		}
	}
	/// <summary>
	/// Only the entry at index value is shown, and the other entries are not hidden here. An
	/// out-of-range value shows nothing.
	/// </summary>
	public void EnablePlayer(int value)
	{
		for (int i = 0; i < TalkingPlayerWithGirl.Length; i++) 
		{
			if (i == value) 
			{
				TalkingPlayerWithGirl [i].SetActive (true);
			}
		}
	}
	public void SetTalkingPlayerWithGirlAnimator(bool value)
	{
		for (int i = 0; i < PlayerWithGirlAnimator.Length; i++) 
		{
			// Sets the "StartTalking" bool on every cached player-with-girl animator.
			PlayerWithGirlAnimator[i].SetBool("StartTalking", value);
		}
	}
	public void SetGirls(bool value)
	{
		for (int i = 0; i < ActivityGirls.Length; i++) 
		{
			ActivityGirls[i].SetActive (value);
		}
	}
	public void SetGirlsAnimator(bool value)
	{
		for (int i = 0; i < ActivityGirlsAnimator.Length; i++) 
		{
			ActivityGirlsAnimator[i].SetBool("StartTalking", value);
		}
	}
	/// <summary>
	/// Hides every girl except the one at index value, which keeps its current state rather than
	/// being enabled.
	/// </summary>
	public void DisableGirls(int value)
	{
		for (int i = 0; i < ActivityGirls.Length; i++) 
		{
			if (i != value) 
			{
				ActivityGirls [i].SetActive (false);
			}
		}
	}
	/// <summary>
	/// Sets every trigger except the one at num, which is left untouched. For example, value false
	/// and num 2 turn off triggers 0, 1, 3 and so on, while trigger 2 stays as it was.
	/// </summary>
	public void SetGirlTriggers(bool value, int num)
	{
		for (int i = 0; i < GirlsTrigger.Length; i++) 
		{
			if (i != num) 
			{
				GirlsTrigger[i].SetActive (value);
			}
		}
	}
	public void SetGirlsTriggers(bool value)
	{
		for (int i = 0; i < GirlsTrigger.Length; i++) 
		{
			GirlsTrigger [i].SetActive (value);
		}
	}
	/// <summary>
	/// Only the camera at index num changes. An out-of-range num changes nothing.
	/// </summary>
	public void SetTalkingPlayerWithGirlCamera(bool value, int num)
	{
		for (int i = 0; i < PlayerGirlCamera.Length; i++) 
		{
			if (i == num) 
			{
				PlayerGirlCamera [i].gameObject.SetActive (value);
			}
		}
	}
	/// <summary>
	/// Indexes the array directly, so unlike the looping setters an out-of-range num throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void SetDancingGirl(bool value, int num)
	{
		DancingGirls [num].SetActive (value);
	}
	public void SetDrinkingGirls(bool value, int num)
	{
		DrinkingGirls [num].SetActive (value);
	}
	public void SetCamera(bool value)
	{
		for (int i = 0; i < PlayerGirlCamera.Length; i++) 
		{
			PlayerGirlCamera [i].gameObject.SetActive (value);
		}
	}
	public void SetAllDancingGirl(bool value)
	{
		for (int i = 0; i < DancingGirls.Length; i++) 
		{
			DancingGirls [i].SetActive (value);
		}
	}
	public void SetAllDrinkingGirls(bool value)
	{
		for (int i = 0; i < DrinkingGirls.Length; i++) 
		{
			DrinkingGirls [i].SetActive (value);
		}
	}
	/// <summary>
	/// Disables a single trigger by direct index, so an out-of-range value throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void DisableGirlTrigger(int value)
	{
		GirlsTrigger [value].SetActive (false);
	}
}
