/*
 * Scrolls the _Splat1 texture on this renderer's material along V at 0.5 units per second for as
 * long as the object lives. Reading .material gives this renderer its own material copy.
 */
using UnityEngine;
using System.Collections;

namespace WelviRa
{
	public class LavaLive : MonoBehaviour 
	{
		[HideInInspector]
		public Renderer lava;

		// Use this for initialization
		void Start () {
			lava = GetComponent<Renderer> ();
			StartCoroutine(lavaMoving ());
		}

		IEnumerator lavaMoving()
		{
			float t = 0;
			while (true)
			{
				t = t + Time.deltaTime * 0.5f;
				lava.material.SetTextureOffset ("_Splat1", new Vector2 (0, t));
				yield return null;
			}
		}
	}
}
