using UnityEngine;

namespace WelviRa
{
	// Where a held weapon wants the character's hands.
	public class IKTargets
	{
		public Transform leftHand;
		public Transform rightHand;

		public IKTargets(Transform leftHand, Transform rightHand)
		{
			this.leftHand = leftHand;
			this.rightHand = rightHand;
		}
	}
}
