/*
 * Applies the body material at UserPrefs.currentClothID on start or whenever UpdateCloth is
 * called; IDs not below the array length change nothing.
 */
using UnityEngine;

public class ClothHandler : MonoBehaviour 
{
	public Material[] allClothes;
	public SkinnedMeshRenderer bodyMesh;

	// Use this for initialization
	void Start () 
	{
		UpdateCloth();
	}
	
	public void UpdateCloth()
	{
		if(UserPrefs.currentClothID < allClothes.Length)
		{
			bodyMesh.material=allClothes[UserPrefs.currentClothID];
		}
	}
}
