/*
 * Draws ground markers for the player and for enemies. Each frame a marker is shown at its
 * object's x and z and turned to the object's heading. Its own height is kept, and it is hidden
 * once the object is gone. The shared mesh renders only while the player or at least one enemy
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelviRa
{
	public class CameraObject : MonoBehaviour 
	{
		public static CameraObject instance;
		public Transform playerindicator;
		public Transform[] enemyIndicator;
		public MeshRenderer mesh;

		public ManagerOperations managerOperations;

		public GameObject player;
		public GameObject[] enemies;

		void Awake()
		{
			instance = this;
		}

		// Use this for initialization
		void Start () 
		{
			managerOperations = ManagerOperations.instance;
			MyStart();
		}
		
		void MyStart()
		{
			playerindicator.gameObject.SetActive(false);		

			// All markers start hidden, so a marker whose object is unset never appears.
			foreach(Transform item in enemyIndicator)
			{
				item.gameObject.SetActive(false);
			}
		}

		// Update is called once per frame
		void Update () 
		{
			if(player)
			{
				playerindicator.gameObject.SetActive(true);
				
				playerindicator.transform.position = new Vector3(player.transform.position.x,playerindicator.transform.position.y, player.transform.position.z);
				
				playerindicator.transform.eulerAngles = new Vector3(0, player.transform.eulerAngles.y, 0);
			}
			else
			{
				playerindicator.gameObject.SetActive(false);
			}

			bool isEnemyShown = false;
			// Enemies are paired with markers by index, so enemyIndicator must be at least as long
			// as enemies.
			for(int i=0; i<enemies.Length; i++)
			{
				if(enemies[i])
				{
					isEnemyShown = true;
					enemyIndicator[i].gameObject.SetActive(true);
				
					enemyIndicator[i].transform.position = new Vector3(enemies[i].transform.position.x,enemyIndicator[i].transform.position.y, enemies[i].transform.position.z);
				
					enemyIndicator[i].transform.eulerAngles = new Vector3(0, enemies[i].transform.eulerAngles.y, 0);
				}
				else
				{
					enemyIndicator[i].gameObject.SetActive(false);
				}
			}

			if(player || isEnemyShown)
			{
				mesh.enabled = true;
			}
			else
			{
				mesh.enabled = false;
			}
		}
	}
}
