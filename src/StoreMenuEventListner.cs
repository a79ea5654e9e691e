/*
 * Coin store screen. Start shows the player's cash and writes fixed price and coin labels into
 * five package slots. Each package button passes a product id to GameManager.PurchasePackage. Back
 * destroys the store and returns to the previous game state.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

/// <summary>
/// Serializable so that the two label references for each package can be assigned in the inspector.
/// </summary>
[System.Serializable]
public class CoinsDetail {

	public Text PackageCoinslbl;
	public Text packageAmountlbl;
}

public class StoreMenuEventListner : MonoBehaviour
{

    public CoinsDetail[] arrayOfCoins;
    public Text coinslbl;
    public TweenPosition tweenPos;
    // Use this for initialization
    void Start()
    {
        if (coinslbl)
        {
            coinslbl.text = PlayerDataController.Instance.playerData.GetPlayerCash().ToString();
        }
		// Slots 4 down to 0 are filled, so arrayOfCoins needs at least five entries with both Text
		// fields set. Slot 0 shows the smallest package.
		arrayOfCoins[4].packageAmountlbl.text = "$19.99";
		arrayOfCoins[4].PackageCoinslbl.text = "150,000";	
		arrayOfCoins[3].packageAmountlbl.text = "$9.99";
		arrayOfCoins[3].PackageCoinslbl.text = "60,000";	
		arrayOfCoins[2].packageAmountlbl.text = "$3.99";
		arrayOfCoins[2].PackageCoinslbl.text = "20,000";	
		arrayOfCoins[1].packageAmountlbl.text = "$1.99";
		arrayOfCoins[1].PackageCoinslbl.text = "7,500";	
		arrayOfCoins[0].packageAmountlbl.text = "$0.99";
		arrayOfCoins[0].PackageCoinslbl.text = "2,500";	
	
    }
   

    void OnDestroy()
    {

    }

    
    public void BackBtn()
    {
		// Destroy takes effect at the end of the frame, so the calls after it still run.
		Destroy (this.gameObject);
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());

    }

    public void updateCoions()
    {
        coinslbl.text = PlayerDataController.Instance.playerData.GetPlayerCash().ToString();
    }

    public void Package1Pressed()
    {
		GameManager.Instance.PurchasePackage("roag.coins1");
    }

    public void Package2Pressed()
    {
		GameManager.Instance.PurchasePackage("roag.coins2");
    }

    public void Package3Pressed()
    {
		GameManager.Instance.PurchasePackage("roag.coins3");
    }

    public void Package4Pressed()
    {
		GameManager.Instance.PurchasePackage("roag.coins4");
    }
    public void Package5Pressed()
    {
		GameManager.Instance.PurchasePackage("roag.coins5");
    }

	/// <summary>
	/// When the store is disabled, the tween is rewound for the next opening and the time scale is
	/// set back to 1.
	/// </summary>
	void OnDisable() {
		tweenPos.enabled = true;
		tweenPos.ResetToBeginning ();
		Time.timeScale = 1f;
	}
}
