// One grocery store item: name, price, pictures and the model that flies into the cart.
using UnityEngine;

[System.Serializable]
public class StoreItem {
	public string name;
	public int price;
	public Sprite img, imgGlow, imgName;
	public GameObject obj;
}
