/*
 * A store-item UI button that HUD_GS fills via DisplayItem and briefly lights with ActivateButton.
 * Only a click while it is lit adds the item to the cart, after which the button is disabled and
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class GS_PickItemButton : MonoBehaviour
{
    public Text itemPrice;
    public Image displayImage;
    public Image nameImage;

    public StoreItem storeItem;

    HUD_GS hud;
    bool isActive;


    /// <summary>
    /// Shows the glow sprite and cancels any pending deactivation, so a repeat activation restarts
    /// the timer.
    /// </summary>
    public void ActivateButton(float forTime)
    {
        isActive = true;
        displayImage.sprite = storeItem.imgGlow;
        CancelInvoke("DeactivateButton");
        Invoke("DeactivateButton", forTime);
    }
    public void DeactivateButton()
    {
        isActive = false;
        displayImage.sprite = storeItem.img;
        // Restores the normal sprite and the scale.
        transform.localScale = Vector3.one;
    }

    void Start()
    {
        // Expects HUD_GS on the root of this hierarchy.
        hud = transform.root.GetComponent<HUD_GS>();
    }

    public void DisplayItem(StoreItem newStoreItem)
    {
        storeItem = newStoreItem;

        UpdateDisplay();
    }
    public void DisableButton()
    {
        GetComponent<Button>().enabled = false;
        GetComponent<Image>().raycastTarget = false;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Clicks while the button is unlit do nothing.
    /// </summary>
    public void ItemClicked()
    {
        if(isActive)
        {
            hud.AddItemInCart(storeItem, this);
            SoundManager.Instance.PlayTickSound();
            DeactivateButton();
            DisableButton();
        }
    }

    void UpdateDisplay()
    {
        nameImage.sprite = storeItem.imgName;
        displayImage.sprite = storeItem.img;
        itemPrice.text = "$" + storeItem.price;

        // The button's own Image switches to the item sprite only when one is set.
        if(storeItem.img)
        GetComponent<Image>().sprite = storeItem.img;
    }
}
