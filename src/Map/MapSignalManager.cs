using UnityEngine;

namespace Map
{
	// GPS signal on the map: sits on the route's start and points at the current target.
	public class MapSignalManager : MonoBehaviour
	{
		public static MapSignalManager instance;
		public Transform target;
		Transform origin;

		void Awake()
		{
			instance = this;
		}

		void Start()
		{
			origin = WelviRa.ManagerOperations.instance.player.transform;
		}

		public void ShowPath(Transform from, Transform to)
		{
			origin = from;
			target = to;
		}

		void LateUpdate()
		{
			if (target)
			{
				transform.position = origin.position;
				transform.LookAt(new Vector3(target.position.x, origin.position.y, target.position.z));
			}
		}
	}
}
