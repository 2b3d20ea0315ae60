using UnityEngine;
using System.Collections;

/// <summary>
/// An arrow button: pressing it chooses its direction by its tag, "r" or "l".
/// </summary>
public class Arrow : MonoBehaviour {
	private void OnMouseDown ()
	{
		GameManager.Instance.arrowName = tag;
	}
}
