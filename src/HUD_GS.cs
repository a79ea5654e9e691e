/*
 * Drives the grocery-store HUD through its stages. ChangeState shows one panel at a time, and in
 * the add-to-cart stage it deals distinct random store items onto the pick buttons and mirrors
 * unclicked ones on the display triggers. A button is clickable only after ActivateRandomButton or
 * ActivateButton lights it. Clicking calls AddItemInCart, which spawns the item flying into the
 * driver's cart and tells GroceryStore once every button's item is in. In the billing stage a
 * coroutine prints the cart line by line, then deducts the total from the coins.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class HUD_GS : MonoBehaviour
{
    public HUDDisplayType currentDisplayType;

    public GameObject joystick;
    public GameObject addToCart;
    public GS_ItemDisplay[] itemDisplayTriggers;
    public GS_PickItemButton[] pickItemButtons;
    public GameObject getBilled;
    public Text billText;
    public Button billPayButton;

    public StoreItem[] allStoreItems;
    /// <summary>
    /// Items in click order; GetBilled lists and sums them in this order.
    /// </summary>
    public List<StoreItem> itemsPlacedInCart;

    /// <summary>
    /// Buttons still clickable. The list is rebuilt each time the AddToCart state is entered and
    /// shrinks in AddItemInCart; ActivateButton and UpdateItemList index into it.
    /// </summary>
    List<GS_PickItemButton> unclickedPickItemButtons;

    /// <summary>
    /// One distinct allStoreItems index per pick button, in the same order; its length also sets
    /// how many items finish the stage.
    /// </summary>
    int[] itemIndexesForPlacingInCart;

    public Text coinText;
    public static HUD_GS instance = null;

    /// <summary>
    /// World point the next spawned cart item starts from, stored when a button is activated and
    /// read by AddItemInCart.
    /// </summary>
    Vector3 throwStartPos;

    void Awake()
    {
        // Created here so AddItemInCart and GetBilled always have a list; ChangeState(none) then
        // hides every panel.
        itemsPlacedInCart = new List<StoreItem>();
        ChangeState(HUDDisplayType.none);

        UpdateCoinText();
    }


    public void UpdateCoinText()
    {
        coinText.text = "$" + UserPrefs.totalCoins;
    }
    /// <summary>
    /// Hides all three panels first so at most one stays visible; none, and any state without a
    /// case, leave them all hidden.
    /// </summary>
    public void ChangeState(HUDDisplayType newDisplayType)
    {
        currentDisplayType = newDisplayType;

        Debug.Log("Change State called:");
        joystick.SetActive(false);
        addToCart.SetActive(false);
        getBilled.SetActive(false);


        switch (currentDisplayType)
        {
            case HUDDisplayType.AddToCart:
                addToCart.SetActive(true);
                // Deals the items again each time AddToCart is entered, which also resets the
                // unclicked list.
                UpdateItemsInPickItemArray();
                break;

            case HUDDisplayType.GetToCounter:
                joystick.SetActive(true);
                break;

            case HUDDisplayType.GetBilled:
                StartCoroutine(GetBilled());
                break;
        }
    }
    IEnumerator GetBilled()
    {
        float totalBill = 0;
        getBilled.SetActive(true);
        string displayText = string.Empty;

        // The pay button stays hidden until the whole bill has printed.
        billPayButton.gameObject.SetActive(false);
        yield return new WaitForSeconds(1);

        for (int i = 0; i < itemsPlacedInCart.Count; i++)
        {
            totalBill += itemsPlacedInCart[i].price;

            //Name
            displayText += itemsPlacedInCart[i].name;
            // Pads the name with spaces to 12 characters so prices line up, e.g. a name of length
            // 4 gets 8 spaces; names of 12 or more get none.
            for (int j = itemsPlacedInCart[i].name.Length; j < 12; j++) { displayText += " "; }

            //Price
            displayText += "$" + itemsPlacedInCart[i].price + "\n";

            // Each line appears one second after the previous one, with a tick.
            yield return new WaitForSeconds(1);
            SoundManager.Instance.PlayTickSound();
            billText.text = displayText;
        }
        yield return new WaitForSeconds(1);
        SoundManager.Instance.PlayTickSound();
        displayText += "\n\nTotal Bill:       $ " + totalBill;
        billText.text = displayText;
        billPayButton.gameObject.SetActive(true);

        // The cast truncates, e.g. a 12.5 total takes 12 coins.
        GameManager.Instance.AddCoins(-(int)totalBill);
    }

    void UpdateItemsInPickItemArray()
    {
        int totalAvailableItems = allStoreItems.Length;

        //Fill all index values with -1
        itemIndexesForPlacingInCart = new int[pickItemButtons.Length];
        // -1 marks an empty slot and can never be drawn, so GetARandomIntNotInRange rejects only
        // indices already chosen.
        for (int i = 0; i < itemIndexesForPlacingInCart.Length; i++)
            itemIndexesForPlacingInCart[i] = -1;

        unclickedPickItemButtons = new List<GS_PickItemButton>();

        //Get Random numbers
        for (int i = 0; i < pickItemButtons.Length; i++)
            itemIndexesForPlacingInCart[i] = GetARandomIntNotInRange(itemIndexesForPlacingInCart, totalAvailableItems);

        //Display Values
        for (int i = 0; i < pickItemButtons.Length; i++)
        {
            // Each button gets a different item, e.g. with 5 items and 3 buttons the draws could
            // be 4, 0, 2.
            pickItemButtons[i].DisplayItem(allStoreItems[itemIndexesForPlacingInCart[i]]);
            unclickedPickItemButtons.Add(pickItemButtons[i]);
        }

        UpdateItemList();
    }
    /// <summary>
    /// Redraws from 0 to maxValue-1 until it gets a value absent from intArray. It only ends if
    /// some value is free, so allStoreItems must hold at least as many items as there are pick
    /// buttons.
    /// </summary>
    int GetARandomIntNotInRange(int[] intArray, int maxValue)
    {
        bool random = true;
        int randomNumber = 0;

        while (random)
        {
            randomNumber = Random.Range(0, maxValue);
            random = false;
            for (int i = 0; i < intArray.Length; i++)
            {
                if (randomNumber == intArray[i])
                {
                    random = true;
                }
            }
        }
        return randomNumber;
    }

    public void AddItemInCart(StoreItem storeItem, GS_PickItemButton itemButton)
    {
        itemsPlacedInCart.Add(storeItem);

        unclickedPickItemButtons.Remove(itemButton);

        // The item is parented to the driver, counted in ObjectsInCart and started at
        // throwStartPos, then flipped with a random vector: x within ±0.05, y 0 to 0.3, z 0 to
        // 0.5.
        GameObject carryObject = Instantiate(storeItem.obj);
        carryObject.transform.SetParent(GS_Driver.instance.transform);
        GS_Driver.instance.ObjectsInCart.Add(carryObject);
        carryObject.transform.position = throwStartPos;
        carryObject.GetComponent<GS_FlipItem>().StartFlip(new Vector3(0.1f * Random.Range(-0.5f, 0.5f), 0.3f * Random.Range(0f, 1f), 0.5f * Random.Range(0f, 1f)));

        // Finishes the stage when the driver's cart holds as many objects as there are pick
        // buttons.
        if (GS_Driver.instance.ObjectsInCart.Count == itemIndexesForPlacingInCart.Length)
        {
            GroceryStore.instance.AddedItemsToCart();
        }
        // Refreshes the display triggers from the shrunk list; once it is empty they keep their
        // last items.
        UpdateItemList();
    }

    /// <summary>
    /// Lights one random unclicked button for 4 seconds and records where its item will start from,
    /// at a fixed height of 2.5.
    /// </summary>
    public void ActivateRandomButton(Vector3 startingPos)
    {
        if (unclickedPickItemButtons.Count > 0)
        {
            throwStartPos = startingPos;
            throwStartPos.y = 2.5f;
            unclickedPickItemButtons[Random.Range(0, unclickedPickItemButtons.Count)].ActivateButton(4);
        }

    }

    /// <summary>
    /// buttonID indexes the current unclicked list, not pickItemButtons, so it must be below its
    /// count, and positions shift as buttons are removed.
    /// </summary>
    public void ActivateButton(int buttonID, Vector3 startingPos)
    {
        if (unclickedPickItemButtons.Count > 0)
        {
            throwStartPos = startingPos;
            throwStartPos.y = 2.5f;
            unclickedPickItemButtons[buttonID].ActivateButton(4);
        }
    }

    /// <summary>
    /// Gives each display trigger the item of a random unclicked button, passing that list index as
    /// the trigger's itemID; several triggers may show the same item.
    /// </summary>
    void UpdateItemList()
    {
        if (unclickedPickItemButtons.Count > 0)
        {
            for (int i = 0; i < itemDisplayTriggers.Length; i++)
            {
                int randomButton = Random.Range(0, unclickedPickItemButtons.Count);

                itemDisplayTriggers[i].UpdateItemOnDisplay(randomButton, unclickedPickItemButtons[randomButton].storeItem.obj);
            }
        }
    }

    public void DeactivateAllButtons()
    {

    }


    /// <summary>
    /// Acts only during gameplay; timeScale 0 also stalls WaitForSeconds coroutines.
    /// </summary>
    public void onClickPauseButton()
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
            return;

        Time.timeScale = 0;
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSED);
    }
    /// <summary>
    /// For the grocery task, this only stores the level-complete message and the 1200 reward and
    /// stays in the scene; otherwise it returns to the main scene. Hiding this object then clears
    /// instance through OnDisable.
    /// </summary>
    public void OnClickPaid()
    {
        instance.UpdateCoinText();
        SoundManager.Instance.Play1ShotPickAThing();


        if(Constants.isTaskAssigned && Constants.currentTask == TaskName.Home_GroceryStore)
        {
            Constants.showLevelCompleteOnSceneChange = false;
            Constants.msgLevelComplete = "Groceries you purchased will be delivered to your home.";
            Constants.rewardLevelComplete = 1200;
        }
        else
            GTTSceneManager.instance.ChangeScene(SceneName.main);
        
        this.gameObject.SetActive(false);
    }
    void OnEnable ()
	{
		instance = this;
	}
	void OnDisable ()
	{
		instance = null;
	}

}
