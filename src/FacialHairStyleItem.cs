/*
 * Style package that also records whether it is equipped or not.
 */
using UnityEngine;

[System.Serializable]
public class FacialHairStyleItem : Package
{
	public enum state
	{
		EQUIPPED,UNEQUIPPED
	}
	public state styleState;
}
