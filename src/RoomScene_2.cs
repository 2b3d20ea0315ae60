/*
 * Slides the object named "pop" to the origin, holds it there, then drops it to y -10, and steps
 * back one scene in the build order on Escape.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RoomScene_2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(POP());
    }

    // Update is called once per frame
    void Update () {
	   
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }
	}

    private IEnumerator POP()
    {
        GameObject.Find("pop").transform.DOMove(new Vector2(0, 0), 0.5f);

        // The four seconds start counting when the 0.5 s slide-in begins.
        yield return new WaitForSeconds(4f);

        GameObject.Find("pop").transform.DOMove(new Vector2(0, -10f), 0.2f);

    }

    private void next()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
