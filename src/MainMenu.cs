/*
 * Starts the menu's background music and slides the play button and title into place, turning on
 * their shake components once the title settles. Next starts a stepped fade and a camera pan, then
 * moves the boat and sends "char" along its path, and finally loads the next scene in build order.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
public class MainMenu : MonoBehaviour {
	
	// Use this for initialization
	private void Start () {
		DontDestroyOnLoad (GameObject.Find ("sbg"));
		// sbg is kept across scene loads, so it may already be playing here; in that case sbg1
		// plays instead and sbg stops.
		if (!GameObject.Find ("sbg").GetComponent<AudioSource>().isPlaying) 
		{
			GameObject.Find ("sbg").GetComponent<AudioSource>().Play ();
			GameObject.Find ("sbg1").GetComponent<AudioSource>().Stop ();
		}
		else 
		{
			GameObject.Find ("sbg1").GetComponent<AudioSource>().Play ();
			GameObject.Find ("sbg").GetComponent<AudioSource>().Stop ();
		}
		GameObject.Find("play").transform.DOMoveY (-0.5f,1f).SetEase(Ease.OutBack);
		// Only the title's tween triggers completeshake: at 1.5 s it ends after the play button's
		// 1 s tween, so both have arrived before either shakes.
		GameObject.Find("title_1").transform.DOMoveY (2.8f,1.5f).SetEase(Ease.OutBack).OnComplete(completeshake);
	}
	private void completeshake()
	{
		GameObject.Find("play").GetComponent  <shake>().enabled = true;
		GameObject.Find("title_1").GetComponent  <shake>().enabled = true;
	}
	private void Policy()
	{
		Application.OpenURL ("https://studio.example/about/");
	}
	private void More()
	{
		Application.OpenURL ("https://studio.example/apps/");
	}
	private void moveChar()
	{
		GameObject.Find("fade").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
		GameObject.Find ("boat").transform.DOMove (new Vector2 (3.05f, 10.26f), 0.5f);
		iTween.MoveTo (GameObject.Find ("char"), iTween.Hash ("path", iTweenPath.GetPath ("char"), "speed", 2f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
	}
	private void Next()
	{
		StartCoroutine (WaitingForFade ());
		// The fade runs eight steps about 0.051 s apart and is opaque by about 0.41 s. The pan
		// waits 1 s and runs 5 s, so moveChar, which clears the fade, runs at about 6 s.
		GameObject.Find("cam").transform.DOMoveY (8.84f,5f).SetDelay(1).SetEase(Ease.Linear).OnComplete(moveChar);
	}
	private IEnumerator WaitingForFade()
	{
		yield return new WaitForSeconds(0.051f);
		GameObject.Find("fade").transform.GetComponent<SpriteRenderer>().color = new Color32(36,31,31,32);
		yield return new WaitForSeconds(0.051f);
		GameObject.Find("fade").transform.GetComponent<SpriteRenderer>().color = new Color32(36,31,31,64);
		yield return new WaitForSeconds(0.051f);
		GameObject.Find("fade").transform.GetComponent<SpriteRenderer>().color = new Color32(36,31,31,96);
		yield return new WaitForSeconds(0.051f);
		GameObject.Find("fade").transform.GetComponent<SpriteRenderer>().color = new Color32(36,31,31,128);
		yield return new WaitForSeconds(0.051f);
		GameObject.Find("fade").transform.GetComponent<SpriteRenderer>().color = new Color32(36,31,31,160);
		yield return new WaitForSeconds(0.051f);
		GameObject.Find("fade").transform.GetComponent<SpriteRenderer>().color = new Color32(36,31,31,192);
		yield return new WaitForSeconds(0.051f);
		GameObject.Find("fade").transform.GetComponent<SpriteRenderer>().color = new Color32(36,31,31,234);
		yield return new WaitForSeconds(0.051f);
		GameObject.Find("fade").transform.GetComponent<SpriteRenderer>().color = new Color32(36,31,31,255);
		// After a 10 s delay, the mask moves 1 left and 6 up over 0.5 s. It is done before next
		// loads the scene 11 s after the fade.
		GameObject.Find ("mask").transform.DOMove (new Vector2 (GameObject.Find ("mask").transform.position.x-1, GameObject.Find ("mask").transform.position.y+6), 0.5f).SetDelay(10);
		GameObject.Find ("mask").transform.DOScale (new Vector2 (1, 1), 0.5f).SetDelay(10);
		StartCoroutine(next ());		
	}
	private IEnumerator next()
	{
		yield return new WaitForSeconds(11);
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	// Update is called once per frame
	private void Update () {
	
	}
}
