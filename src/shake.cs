using UnityEngine;
using System.Collections;

/// <summary>
/// While enabled, the object keeps wobbling a little about the angle it rests at.
/// </summary>
public class shake : MonoBehaviour {
	private Vector3 rest;
	// Start runs when the script is first enabled, so the rest angle is read after the slide-in.
	private void Start () {
		rest = transform.localEulerAngles;
	}
	private void Update () {
		transform.localEulerAngles = rest + new Vector3 (0, 0, Mathf.Sin (Time.time * 8) * 3);
	}
}
