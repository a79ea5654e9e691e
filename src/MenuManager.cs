// The menu scene's pages, shown one at a time in order; past the last one the loading screen starts the game.
using System.Collections;
using UnityEngine;

public class MenuManager : SingeltonBase<MenuManager> {

	public GameObject[] menus;
	int currentMenu;

	// Page 0 is the main menu; a scene without pages (the city) has none.
	void Start () {
		if (menus.Length > 0) GameManager.Instance.ChangeState (GameManager.GameState.MAINMENU);
	}

	public void SwitchNextMenu () {
		if (currentMenu == menus.Length - 1) {
			StartCoroutine (LoadScene (0f));
			return;
		}
		menus[currentMenu].SetActive (false);
		currentMenu++;
		menus[currentMenu].SetActive (true);
	}

	public void SwitchPreviousMenu () {
		menus[currentMenu].SetActive (false);
		currentMenu--;
		menus[currentMenu].SetActive (true);
	}

	// The loading screen loads the game scene; callers run this on their own object.
	public IEnumerator LoadScene (float delay) {
		yield return new WaitForSeconds (delay);
		Instantiate (Resources.Load ("MenusNew/Loading"));
	}
}
