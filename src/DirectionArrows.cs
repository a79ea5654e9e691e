using UnityEngine;

public class DirectionArrows : MonoBehaviour {

	// Use this for initialization

    private float offset;
    private Renderer rend;
    public float speed = 0.01f;
    void Start () {
	    rend = GetComponent<Renderer>();
    }
	
	// Update is called once per frame
	void Update () {
        // The offset grows by speed every frame, so the scroll rate follows the frame rate. The
        // texture needs repeat wrapping for the scroll to look continuous.
        offset += speed;
        rend.material.mainTextureOffset = new Vector2 (offset, 0);
	}
}
