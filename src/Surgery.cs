/*
 * Runs a three-stage tool sequence: the clip works on t_ targets, then the paste on c_ targets,
 * then the drop on g_ targets, each driven by DOTween animations. Each public Change method starts
 * a coroutine that plays a sound, moves the tool to a spot chosen by the target name, spins it,
 * changes that target's scale, and then returns the tool to GameManager.Instance.oldPos with a new
 * Drag component. When every target of a stage reads as done, the tool loses Drag and is dimmed,
 * and the next stage is opened: clip enables paste, paste enables drop, and drop starts the fade.
 * Every object is looked up by exact name with GameObject.Find each time it is used.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class Surgery : MonoBehaviour {
	/// <summary>
	/// Sprite shown on the clip while it spins; defaultClip is put back when the clip returns.
	/// </summary>
	public Sprite clip;
	public Sprite defaultClip;
	/// <summary>
	/// These flags are set to false by the coroutines when a matching target is worked on.
	/// </summary>
	public bool f_t_1;
	public bool f_t_2;
	public bool f_t_3;

	// Use this for initialization
	void Start () {
		StartCoroutine(POP());
	}
	

	/// <summary>
	/// The 4 s wait starts with the 0.5 s slide to the origin, so the panel rests about 3.5 s
	/// before it drops to y = -10 in 0.2 s.
	/// </summary>
	IEnumerator POP () {
		GameObject.Find("pop").transform.DOMove(new Vector2(0f, 0f), 0.5f);
		yield return new WaitForSeconds(4);
		GameObject.Find("pop").transform.DOMove(new Vector2(0f, -10f), 0.2f);
	}

	public void Changecream(string name){
		StartCoroutine(waitToReplace(name));
	}

	/// <summary>
	/// Timeline: at 0 s the paste moves and tilts; at 0.5 s it spins and the target grows; at 2.5 s
	/// it becomes draggable and flies back over 1 s. A name other than c_1 to c_4 skips the move
	/// but still runs the rest.
	/// </summary>
	IEnumerator waitToReplace(string name) {
		GameObject.Find("s_clip").GetComponent<AudioSource>().Play();

		if (name == "c_1") {
			f_t_1 = false;
			GameObject.Find("paste").transform.DOLocalMove(new Vector2(-3.25f, 0.96f), 0.1f);
			GameObject.Find("paste").transform.DOLocalRotate(new Vector3(0f, 0f, -12.79f), 0.2f);
		} 
		if (name == "c_2") {
			f_t_2 = false;
			GameObject.Find("paste").transform.DOLocalMove(new Vector2(-2.88f, 1.63f), 0.1f);
			GameObject.Find("paste").transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.2f);
		} 
		if (name == "c_3") {
			f_t_3 = false;
			GameObject.Find("paste").transform.DOLocalMove(new Vector2(-1.87f, 1.16f), 0.1f);
			GameObject.Find("paste").transform.DOLocalRotate(new Vector3(0f, 0f, -10f), 0.2f);
		} 
		if (name == "c_4") {
			f_t_3 = false;
			GameObject.Find("paste").transform.DOLocalMove(new Vector2(-2.54f, 0.821f), 0.1f);
			GameObject.Find("paste").transform.DOLocalRotate(new Vector3(0f, 0f, -10f), 0.2f);
		} 

		yield return new WaitForSeconds(0.5f);
		// A relative -16 degrees looped 4 times at 0.5 s each gives -64 degrees over 2 s, which
		// matches the wait below.
		GameObject.Find("paste").transform.DOLocalRotate(new Vector3(0f, 0f, -16f), 0.5f, RotateMode.LocalAxisAdd).SetLoops(4).SetEase(Ease.Linear);
		GameObject.Find(name).transform.DOScale(new Vector2(0.5f, 0.5f), 0.5f);

		yield return new WaitForSeconds(2f);
		// Drag is added back so the tool can be picked up again; if the stage is complete, it is
		// destroyed a few lines below.
		GameObject.Find("paste").AddComponent<Drag> ();

		GameObject.Find("paste").transform.DOMove(GameManager.Instance.oldPos, 1f);
		GameObject.Find("paste").transform.DORotate(new Vector3(0f, 0f, 0f), 0.5f);

		// A cream target counts as done once its x scale is above zero; by the time of this check,
		// the DOScale to 0.5 has had 2 s to finish.
		if (GameObject.Find ("c_1").transform.localScale.x > 0) {
			if (GameObject.Find ("c_2").transform.localScale.x > 0) {
				if (GameObject.Find ("c_3").transform.localScale.x > 0) {
					if (GameObject.Find ("c_4").transform.localScale.x > 0) {
						Destroy (GameObject.Find ("paste").GetComponent<Drag> ());
						// The paste's first child grows after a 2 s delay, and the paste is set to
						// half alpha to show it is finished.
						GameObject.Find ("paste").transform.GetChild (0).transform.DOScale(new Vector2(0.5f, 0.5f), 0.5f).SetDelay(2f);
						GameObject.Find ("paste").GetComponent<SpriteRenderer> ().color = new Color(1f, 1f, 1f, 0.5f);
						// Turning on the drop's collider and full colour opens the last stage.
						GameObject.Find ("drop").GetComponent<BoxCollider> ().enabled = true;
						GameObject.Find ("drop").GetComponent<SpriteRenderer> ().color = new Color(1f, 1f, 1f, 1);
						GameObject.Find ("ind4").transform.localScale = new Vector2(0.5f, 0.5f);
					}
				}
			}
		}
	}
	public void ChangeClip(string name){
		StartCoroutine(waitToReplaceClip(name));
	}
	/// <summary>
	/// This stage runs the other way round: targets are hidden by setting their scale to zero, and
	/// the stage is done when all three have x scale at or below zero. Only t_1 moves the clip; t_2
	/// and t_3 only rotate it.
	/// </summary>
	IEnumerator waitToReplaceClip(string name) {
		GameObject.Find("s_clip").GetComponent<AudioSource>().Play();

		if (name == "t_1") {
			f_t_1 = false;
			GameObject.Find("clip").transform.DOLocalMove(new Vector2(-2.88f, -0.57f), 0.1f);
			GameObject.Find("clip").transform.DOLocalRotate(new Vector3(0f, 0f, -12.79f), 0.2f);
		} 
		if (name == "t_2") {
			f_t_2 = false;
			GameObject.Find("clip").transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.2f);
		} 
		if (name == "t_3") {
			f_t_3 = false;
			GameObject.Find("clip").transform.DOLocalRotate(new Vector3(0f, 0f, -10f), 0.2f);
		} 

		yield return new WaitForSeconds(0.5f);
		GameObject.Find("clip").transform.GetComponent<SpriteRenderer>().sprite=clip;
		GameObject.Find("clip").transform.DOLocalRotate(new Vector3(0f, 0f, -16f), 0.5f, RotateMode.LocalAxisAdd).SetLoops(4).SetEase(Ease.Linear);
		GameObject.Find(name).transform.localScale = new Vector2(0f, 0f);

		yield return new WaitForSeconds(2f);
		GameObject.Find("clip").AddComponent<Drag> ();
		GameObject.Find("clip").transform.DOMove(GameManager.Instance.oldPos, 1f);
		GameObject.Find("clip").transform.GetComponent<SpriteRenderer>().sprite=defaultClip;
		GameObject.Find("clip").transform.DORotate(new Vector3(0f, 0f, 0f), 0.5f);
		// All three t_ targets must be hidden before the paste stage opens.
		if (GameObject.Find ("t_1").transform.localScale.x <= 0) {
			if (GameObject.Find ("t_2").transform.localScale.x <= 0) {
				if (GameObject.Find ("t_3").transform.localScale.x <= 0) {
					Destroy (GameObject.Find ("clip").GetComponent<Drag> ());
					GameObject.Find ("clip").transform.GetChild (0).transform.DOScale(new Vector2(0.5f, 0.5f), 0.5f).SetDelay(2f);
					GameObject.Find ("clip").GetComponent<SpriteRenderer> ().color = new Color(1f, 1f, 1f, 0.5f);
					// Restoring the paste's alpha and enabling its collider is what makes the
					// paste usable.
					GameObject.Find ("paste").GetComponent<SpriteRenderer> ().color = new Color(1f, 1f, 1f, 1f);
					GameObject.Find ("paste").GetComponent<BoxCollider> ().enabled = true;
					GameObject.Find ("ind3").transform.localScale = new Vector2(0.5f, 0.5f);
				}
			}
		}
	}
	public void ChangeSpray(string name){
		StartCoroutine(waitToRep(name));
	}
	/// <summary>
	/// Same pattern as the paste stage, applied to the drop and the g_ targets.
	/// </summary>
	IEnumerator waitToRep(string name) {
		GameObject.Find("s_clip").GetComponent<AudioSource>().Play();
		if (name == "g_1") {
			f_t_1 = false;
			GameObject.Find("drop").transform.DOLocalMove(new Vector2(-3.31f, 2f), 0.1f);
			GameObject.Find("drop").transform.DOLocalRotate(new Vector3(0f, 0f, -12.79f), 0.2f);
		} 
		if (name == "g_2") {
			f_t_2 = false;
			GameObject.Find("drop").transform.DOLocalMove(new Vector2(-2.88f, 2.63f), 0.1f);
			GameObject.Find("drop").transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.2f);
		} 
		if (name == "g_3") {
			f_t_3 = false;
			GameObject.Find("drop").transform.DOLocalMove(new Vector2(-1.87f, 2.26f), 0.1f);
			GameObject.Find("drop").transform.DOLocalRotate(new Vector3(0f, 0f, -10f), 0.2f);
		} 
		if (name == "g_4") {
			f_t_3 = false;
			// The y offset here has more digits than the matching paste position.
			GameObject.Find("drop").transform.DOLocalMove(new Vector2(-2.54f, 1.90821f), 0.1f);
			GameObject.Find("drop").transform.DOLocalRotate(new Vector3(0f, 0f, -10f), 0.2f);
		} 

		yield return new WaitForSeconds(0.5f);
		GameObject.Find("drop").transform.DOLocalRotate(new Vector3(0f, 0f, -16f), 0.5f, RotateMode.LocalAxisAdd).SetLoops(4).SetEase(Ease.Linear);
		GameObject.Find(name).transform.DOScale(new Vector2(0.5f, 0.5f), 0.5f);

		yield return new WaitForSeconds(2f);
		GameObject.Find("drop").AddComponent<Drag> ();

		GameObject.Find("drop").transform.DOMove(GameManager.Instance.oldPos, 1f);
		GameObject.Find("drop").transform.DORotate(new Vector3(0f, 0f, 0f), 0.5f);

		if (GameObject.Find ("g_1").transform.localScale.x > 0) {
			if (GameObject.Find ("g_2").transform.localScale.x > 0) {
				if (GameObject.Find ("g_3").transform.localScale.x > 0) {
					if (GameObject.Find ("g_4").transform.localScale.x > 0) {
						Destroy (GameObject.Find ("drop").GetComponent<Drag> ());
						GameObject.Find ("drop").transform.GetChild (0).transform.DOScale(new Vector2(0.5f, 0.5f), 0.5f).SetDelay(2f);
						GameObject.Find ("drop").GetComponent<SpriteRenderer> ().color = new Color(1f, 1f, 1f, 0.5f);

						// The fade is started only after the last g_ target has been counted.
						StartCoroutine(WaitingForFade());
					
					}
				}
			}
		}
	}


	/// <summary>
	/// Alpha steps 32, 64, 96, 128, 160, 192, 234, 255, each after 0.051 s, so the overlay becomes
	/// opaque in about 0.41 s. It then hides the first four children of cream, green and spray, so
	/// each of them needs at least four children.
	/// </summary>
	IEnumerator WaitingForFade(){
		yield return new WaitForSeconds (0.051f);
		GameObject.Find ("fade").transform.GetComponent <SpriteRenderer> ().color = new Color32(36, 31, 31, 32);
		yield return new WaitForSeconds (0.051f);
		GameObject.Find ("fade").transform.GetComponent <SpriteRenderer> ().color = new Color32(36, 31, 31, 64);
		yield return new WaitForSeconds (0.051f);
		GameObject.Find ("fade").transform.GetComponent <SpriteRenderer> ().color = new Color32(36, 31, 31, 96);
		yield return new WaitForSeconds (0.051f);
		GameObject.Find ("fade").transform.GetComponent <SpriteRenderer> ().color = new Color32(36, 31, 31, 128);
		yield return new WaitForSeconds (0.051f);
		GameObject.Find ("fade").transform.GetComponent <SpriteRenderer> ().color = new Color32(36, 31, 31, 160);
		yield return new WaitForSeconds (0.051f);
		GameObject.Find ("fade").transform.GetComponent <SpriteRenderer> ().color = new Color32(36, 31, 31, 192);
		yield return new WaitForSeconds (0.051f);
		GameObject.Find ("fade").transform.GetComponent <SpriteRenderer> ().color = new Color32(36, 31, 31, 234);
		yield return new WaitForSeconds (0.051f);
		GameObject.Find ("fade").transform.GetComponent <SpriteRenderer> ().color = new Color32(36, 31, 31, 255);
		for (int i = 0; i < 4; i++) {
			GameObject.Find ("cream").transform.GetChild(i).transform.localScale = new Vector2 (0, 0);
			GameObject.Find ("green").transform.GetChild(i).transform.localScale = new Vector2 (0, 0);
			GameObject.Find ("spray").transform.GetChild(i).transform.localScale = new Vector2 (0, 0);
		}
		// After 2 s the overlay is set to fully transparent white, and the next button slides to x
		// = 2.44 over 0.5 s, starting after a 3 s delay.
		yield return new WaitForSeconds (2f);
		GameObject.Find ("fade").transform.GetComponent <SpriteRenderer> ().color = new Color (1, 1, 1, 0);
		GameObject.Find ("next").transform.DOMoveX(2.44f, 0.5f).SetDelay(3f);
	}

	void next (){
		// Loads the scene whose build index is one past the current one.
		Application.LoadLevel (Application.loadedLevel + 1);
	}

}
