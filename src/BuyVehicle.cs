/*
 * Vehicle purchase popup that shows a car's name, price and three stat bars, and passes buy or
 * cancel clicks to the HUD held by ManagerOperations.
 */
using UnityEngine;
using UnityEngine.UI;
using WelviRa;

public class BuyVehicle : MonoBehaviour {
    public Text msgLabel;
    public Text carName;
    public Slider speed, power, control;
    public void UpdateText(string carN, int price, float speedVal, float powerVal, float controlVal)
    {
        carName.text = carN;
        msgLabel.text = price.ToString();
        // Each bar is 1 minus the stat over a fixed cap, so higher stats give shorter bars:
        // speedVal 75 gives 1 - 75/150 = 0.5, and 150 gives 0.
        speed.value = 1 - speedVal/150;
        power.value = 1 - powerVal/80;
        control.value = 1 - controlVal/50;
    }
	public void OnBuy()
    {
        ManagerOperations.instance.HUD.OnBuyVehicleClicked();
	}

    public void OnCancel()
    {
        ManagerOperations.instance.HUD.OnCancelVehicleClicked();
        Destroy(this.gameObject);
    }

    public void setValues(){
     

    }
}
