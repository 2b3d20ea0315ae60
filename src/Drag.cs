using UnityEngine;
using System.Collections;

/// <summary>
/// Drags a surgery tool (clip, paste or drop) with the pointer. Touching one of its own marks hands the
/// mark to Surgery and takes this script off until Surgery gives it back.
/// </summary>
public class Drag : MonoBehaviour {
	private void OnMouseDown ()
	{
		GameManager.Instance.oldPos = transform.position;
	}
	private void OnMouseDrag ()
	{
		transform.position = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, transform.position.z);
	}
	private void OnTriggerEnter (Collider other)
	{
		Surgery surgery = GameObject.Find ("Surgery").GetComponent<Surgery> ();
		if (name == "clip" && (other.name == "t_1" || other.name == "t_2" || other.name == "t_3")) 
		{
			Destroy (this);
			surgery.ChangeClip (other.name);
		}
		if (name == "paste" && (other.name == "c_1" || other.name == "c_2" || other.name == "c_3" || other.name == "c_4")) 
		{
			Destroy (this);
			surgery.Changecream (other.name);
		}
		if (name == "drop" && (other.name == "g_1" || other.name == "g_2" || other.name == "g_3" || other.name == "g_4")) 
		{
			Destroy (this);
			surgery.ChangeSpray (other.name);
		}
	}
}
