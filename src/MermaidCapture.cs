using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Hold-to-drive stage where the camera runs right only up to limit. liftBtn raises limit from 8 to
/// 11, and reaching x 11 sends the bus off.
/// </summary>
public class MermaidCapture : MonoBehaviour {
	private float limit;
	private bool fr = true;
	// Use this for initialization
	private void  Start () 
	{
		limit = 8;
		StartCoroutine (POP());

	}
	private IEnumerator POP()
	{
		GameObject.Find ("pop").transform.DOMove (new Vector2 (0, 0), 0.5f);
		yield return new WaitForSeconds (4f);
		GameObject.Find ("pop").transform.DOMove (new Vector2 (0, -10), 0.2f);
	}

	// Update is called once per frame
	private void Update () 
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel (Application.loadedLevel - 1);
		}
		if (Input.GetMouseButton(0))
		{
			// While the button is held these tweens are re-issued every frame. "r" drives toward
			// limit, "l" back to x 0.
			if (GameManager.Instance.arrowName=="r") 
			{
				print ("LPC");
				iTween.MoveTo (GameObject.Find ("cam"), iTween.Hash ("x", limit, "easetype",iTween.EaseType.linear,"speed",2.2f));
				// The tyres' endless turn starts once a press, not again every frame; release kills it.
				if (!DOTween.IsTweening (GameObject.Find ("t_tyre_1").transform)) {
					GameObject.Find ("t_tyre_1").transform.DORotate (new Vector3 (0, 0, -360), 5, RotateMode.FastBeyond360).SetLoops (-1);
					GameObject.Find ("t_tyre_2").transform.DORotate (new Vector3 (0, 0, 360), 5, RotateMode.FastBeyond360).SetLoops (-1);
				}

			}
			if (GameManager.Instance.arrowName=="l") {
				print ("LP2C");
				iTween.MoveTo (GameObject.Find ("cam"), iTween.Hash ("x", 0f, "easetype",iTween.EaseType.linear,"speed",2.2f));
				if (!DOTween.IsTweening (GameObject.Find ("t_tyre_1").transform)) {
					GameObject.Find ("t_tyre_1").transform.DORotate (new Vector3 (0, 0, 360), 5, RotateMode.FastBeyond360).SetLoops (-1);
					GameObject.Find ("t_tyre_2").transform.DORotate (new Vector3 (0, 0, -360), 5, RotateMode.FastBeyond360).SetLoops (-1);
				}
			}
			// limit is 8 until liftBtn sets it to 11, so ind1 shows only before the lift is used.
			if (limit == 8) {
				GameObject.Find ("ind1").transform.localScale = new Vector2 (0.5f, 0.5f);
			}
			// 11 matches the limit that liftBtn sets. fr sends the bus off and plays both sounds once only,
			// not again every frame while the camera stays past 11.
			if (fr && GameObject.Find ("cam").transform.localPosition.x >= 11) 
			{
				GameObject.Find ("b_bus_close").transform.GetComponent <SpriteRenderer> ().color = new Color (1, 1, 1, 1);
				GameObject.Find ("b_bus_open").transform.GetComponent <SpriteRenderer> ().color = new Color (1, 1, 1, 0);
				GameObject.Find ("b_bus_close").transform.DOMoveX (25,5).SetEase (Ease.Linear).SetDelay (2);
				GameObject.Find ("b_tyre_1").transform.DORotate (new Vector3(0, 0, -360), 7, RotateMode.FastBeyond360).SetLoops (-1).SetDelay(2);
				GameObject.Find ("b_tyre_2").transform.DORotate (new Vector3(0, 0, 360), 7, RotateMode.FastBeyond360).SetLoops (-1).SetDelay(2);

				GameObject.Find ("next").transform.DOMoveX(13.5f,0.5f);
				GameObject.Find ("box").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
				GameObject.Find ("s_0").GetComponent<AudioSource>().Play();
				fr = false;
				GameObject.Find ("s_2").GetComponent<AudioSource>().Play();
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
				// Destroying the iTween stops the camera where it is; killing the tyres' tweens leaves
				// them where they are. Resetting arrowName to "Arrow-" matches neither direction until
				// a new arrow is chosen.
				Destroy (GameObject.Find ("cam").GetComponent<iTween>());
				GameObject.Find ("t_tyre_1").transform.DOKill();
				GameObject.Find ("t_tyre_2").transform.DOKill();
				GameManager.Instance.arrowName="Arrow-";
		}
		
		
	}
	private void liftBtn()
	{
		
		GameObject.Find ("lift").transform.DOLocalMoveY (0.84f,1);
		limit = 11;
		GameObject.Find ("ind1").transform.localScale = new Vector2 (0, 0);
		GameObject.Find ("f_particle").GetComponent <ParticleSystem>().Play();

	}
	public void MermaidBox()
	{
		Destroy (GameObject.Find ("boat_box"));
		// The arrow buttons slide in only after ind has shrunk away.
		GameObject.Find ("ind").transform.DOScale (new Vector3(0,0,0),0.1f).OnComplete (ind_btns);
		GameObject.Find ("box").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
	}
	private void ind_btns()
	{
		GameObject.Find ("left").transform.DOLocalMoveY (-4.1f,1);
		GameObject.FindGameObjectWithTag ("r").transform.DOLocalMoveY (-4.1f,1);
	}
	private void next()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
