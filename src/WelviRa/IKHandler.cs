using UnityEngine;

namespace WelviRa
{
	// Hand IK of a character: the weapon's hand targets, their weights and whether IK is on.
	public class IKHandler : MonoBehaviour
	{
		public float LeftHandWeight;
		public float RightHandWeight;
		public bool isIKActive;
		public IKTargets targets;

		public void InitIK(IKTargets newTargets)
		{
			targets = newTargets;
		}

		// A null newTargets keeps the current targets.
		public void Toggle_IK(bool isActive, IKTargets newTargets)
		{
			isIKActive = isActive;
			if (newTargets != null)
			{
				targets = newTargets;
			}
		}
	}
}
