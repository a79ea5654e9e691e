using UnityEngine;

namespace Map
{
	// Switches between the corner minimap and the full-screen map.
	public class MapHandler : MonoBehaviour
	{
		public static MapHandler instance;
		public GameObject miniMap;
		public GameObject fullMap;

		void Awake()
		{
			instance = this;
		}

		public void SwitchMap()
		{
			bool showFull = !fullMap.activeSelf;
			fullMap.SetActive(showFull);
			miniMap.SetActive(!showFull);
		}
	}
}
