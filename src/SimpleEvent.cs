/*
 * Fires a configurable UnityEvent each time the object is enabled, after the Wait delay handed to
 * Invoke.
 */
using UnityEngine;using System.Collections;using CnControls;using UnityEngine.UI;using WelviRa;using System;using System.Collections.Generic;using System.Net.Mime;using System.Runtime.InteropServices;using UnityStandardAssets.ImageEffects;using UnityEngine.Events;
public class SimpleEvent : UnityBase
{

    public float Wait=0.0f;
    public UnityEvent eventToCall;

    void OnEnable()
    {
        Invoke(CallEvent,Wait);
    }
    /// <summary>
    /// Can also be called directly to fire the event at once.
    /// </summary>
    public void  CallEvent()
    {
        eventToCall.Invoke();
    }

	
}
