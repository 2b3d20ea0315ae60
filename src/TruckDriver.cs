using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// Same hold-to-drive controls as MermaidCapture, but the camera can reach x 50 and both b_tyre
/// wheels spin the same way.
/// </summary>
public class TruckDriver : MonoBehaviour {

	private void Start () 
	{
	}

	// Update is called once per frame
	private void Update () 
	{
		if (Input.GetMouseButton(0))
		{
			if (GameManager.Instance.arrowName=="r") 
			{
				print ("LPC");
				iTween.MoveTo (GameObject.Find ("cam"), iTween.Hash ("x", 50,"easetype",iTween.EaseType.linear,"speed",2.2f));
				// The tyres' endless turn starts once a press, not again every frame; release kills it.
				if (!DOTween.IsTweening (GameObject.Find ("b_tyre_1").transform)) {
					GameObject.Find ("b_tyre_1").transform.DORotate (new Vector3 (0, 0, -360), 5, RotateMode.FastBeyond360).SetLoops (-1);
					GameObject.Find ("b_tyre_2").transform.DORotate (new Vector3 (0, 0, -360), 5, RotateMode.FastBeyond360).SetLoops (-1);
				}
			}
			if (GameManager.Instance.arrowName=="l") {
				print ("LP2C");
				iTween.MoveTo (GameObject.Find ("cam"), iTween.Hash ("x", 0f,"easetype",iTween.EaseType.linear,"speed",2.2f));
				if (!DOTween.IsTweening (GameObject.Find ("b_tyre_1").transform)) {
					GameObject.Find ("b_tyre_1").transform.DORotate (new Vector3 (0, 0, 360), 5, RotateMode.FastBeyond360).SetLoops (-1);
					GameObject.Find ("b_tyre_2").transform.DORotate (new Vector3 (0, 0, 360), 5, RotateMode.FastBeyond360).SetLoops (-1);
				}
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			// Destroying the camera's iTween stops it mid-move; killing the tyres' tweens leaves them
			// where they are. "Arrow-" matches neither direction.
			Destroy (GameObject.Find ("cam").GetComponent<iTween>());
			GameObject.Find ("b_tyre_1").transform.DOKill();
			GameObject.Find ("b_tyre_2").transform.DOKill();
			GameManager.Instance.arrowName="Arrow-";
		}
	}
	private void next()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
