using UnityEngine;
using UnityEngine.UI;

public class UIFPS : MonoBehaviour
{
	public float updateInterval = 0.5F;

	private Text	text;		// Text component to display FPS (UnityEngine.UI)
	private	float	accum;		// Accumulated FPS time
	private	int		frames;		// Number of FPS frames thus accumulated
	private	float	timeleft;	// Left time for current interval


	// Use this for initialization
	void Start()
	{
		text = GetComponent < Text > ();
		Application.targetFrameRate = 60;
	}

	// Update is called once per frame
	void Update()
	{
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		frames++;

		// Interval ended - update GUI text and start new interval
		if(timeleft < 0)
		{
			text.text = "FPS = " + (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}


}
