/*
 * Keeps the camera at a fixed offset from a target, following position only.
 */
using UnityEngine;using System.Collections;using CnControls;using UnityEngine.UI;using WelviRa;using System;using System.Collections.Generic;using System.Net.Mime;using System.Runtime.InteropServices;using UnityStandardAssets.ImageEffects;
public class SimpleCamFollower : UnityBase {

    public Transform Target;
    private Vector3 offset;
	// Use this for initialization
	private void Start () {
	
        offset = (transform.position - Target.position);

	}
	
	// Update is called once per frame
	private void LateUpdate () {

        // LateUpdate runs after Update, so the target's movement this frame is already applied;
        // rotation is never followed.
        this.transform.position =Target.transform.position + offset;
	
	}
}
