/*
 * Sequences the grocery store visit with coroutines: an intro plays the entrance and door, then
 * hands off to the add-to-cart HUD. AddedItemsToCart and ArrivedAtCounter, called from outside,
 * advance to driving the cart and then to billing. Each stage swaps scene objects and the HUD
 * state, with screen fades covering the switches.
 */
using UnityEngine;
using System.Collections;

public class GroceryStore : MonoBehaviour
{
    public Animator mainDoor;
    public GameObject enterScene;
    public GameObject gameplayScene;
    public GameObject getToTheCounter;
    public GameObject cutSceneBilling;
    public GameObject directionArrow;
    GameObject shoppingCart;


    public static GroceryStore instance = null;

    void Start()
    {
        StartCoroutine(EnterScene());
        

    }

    /// <summary>
    /// Timeline: the door opens 5 s in and closes 3.5 s later, the fade out starts at 9.5 s, and
    /// the gameplay scene replaces the intro 1.5 s after that.
    /// </summary>
    IEnumerator EnterScene()
    {
        enterScene.SetActive(true);
        yield return new WaitForSeconds(5);
        OpenDoor();
        yield return new WaitForSeconds(3.5f);
        CloseDoor();
        yield return new WaitForSeconds(1);
        FadeInFadeOut.instance.FadeOut();
        yield return new WaitForSeconds(1.5f);
        FadeInFadeOut.instance.FadeIn();
        enterScene.SetActive(false);
        gameplayScene.SetActive(true);
        directionArrow.SetActive(false);
        HUD_GS.instance.ChangeState(HUDDisplayType.AddToCart);
        // Info messages are optional; every GTTInfoManager use is null-checked.
        if(GTTInfoManager.instance)
            GTTInfoManager.instance.ActivateInfo(InfoState.Top, "Click On Popping Items From Bottom to add them to cart.");
    }

    public void AddedItemsToCart()
    {
        StartCoroutine(AfterAddingItemsToCart());
        if (GTTInfoManager.instance)
            GTTInfoManager.instance.ActivateInfo(InfoState.Top, "Take the cart to the counter for billing.");
    }
    /// <summary>
    /// After a one-second pause, hands control to the player: auto-drive off, joystick HUD, and the
    /// arrow and counter trigger shown.
    /// </summary>
    IEnumerator AfterAddingItemsToCart()
    {
        yield return new WaitForSeconds(1);
        directionArrow.SetActive(true);
        GS_Driver.instance.autoDrive = false;
        HUD_GS.instance.ChangeState(HUDDisplayType.GetToCounter);
        getToTheCounter.SetActive(true);
    }

    public void ArrivedAtCounter()
    {
        if (GTTInfoManager.instance)
            GTTInfoManager.instance.DeactivateInfo();

        directionArrow.SetActive(false);
        StartCoroutine(StartBilling());
    }
    IEnumerator StartBilling()
    {
        FadeInFadeOut.instance.FadeOut();
        yield return new WaitForSeconds(1.5f);
        FadeInFadeOut.instance.FadeIn();

        // Takes the cart to be the first child of gameplayScene. Detaching it keeps it visible
        // after gameplayScene is deactivated, while its first animated object is hidden.
        shoppingCart = gameplayScene.transform.GetChild(0).gameObject;
        shoppingCart.transform.SetParent(null);
        shoppingCart.GetComponentInChildren<Animator>().gameObject.SetActive(false);
        gameplayScene.SetActive(false);
        cutSceneBilling.SetActive(true);
        HUD_GS.instance.ChangeState(HUDDisplayType.GetBilled);
    }

    void OpenDoor()
    {
        mainDoor.SetBool("open", true);
    }
    void CloseDoor()
    {
        mainDoor.SetBool("open", false);
    }
    /// <summary>
    /// instance is set on enable and cleared on disable, so callers see null while the store is
    /// inactive.
    /// </summary>
    void OnEnable ()
	{
		instance = this;
	}
	void OnDisable ()
	{
		instance = null;
	}
}
