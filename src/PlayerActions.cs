/*
 * Update polls the Spray button each frame; while it is held, the can and spray are shown and the
 * current task's graffiti is painted by SprayRate every frame, and releasing turns them off once.
 * PlantBomb only fires the animator trigger.
 */
using UnityEngine;
using CnControls;

public class PlayerActions : MonoBehaviour {

	Animator anim;
	public GameObject Grafitti_Can, GrafittitSpray;
	public float SprayRate;

	public GrafittiArt grafitti_art;
	bool isSpraying;

	public GameObject BombMesh;

	void Start () {
		
		anim = GetComponent <Animator> ();
	}

	void Update () {

		if (CnInputManager.GetButton("Spray"))
		{
			Toggle_Spray_Grafitty(true);
		}
		else
		{
			if (isSpraying)
			{
				Toggle_Spray_Grafitty(false);
			}
		}
	}

	public void PlantBomb()
	{
		anim.SetTrigger("PlantBomb");
	}

	public void SpawnBomb()
	{
		Instantiate(BombMesh, transform.position + (  transform.forward*0.1f),Quaternion.identity);
	}

	public void Toggle_Spray_Grafitty(bool spraying)
	{
		anim.SetBool("Spray", spraying);
		Grafitti_Can.SetActive (spraying);
		GrafittitSpray.SetActive (spraying);
		// The art is taken from the current mission's current task once and kept while it stays
		// non-null.
		if (grafitti_art == null)
		{
			grafitti_art = MissionManager.Instance.CurrentMission.currentTask.grafittiArt;
		}

		if (grafitti_art != null && spraying)
		{
			grafitti_art.PaintOver (SprayRate);
		}
		isSpraying = spraying;
	}
}
