using UnityEngine;
using System.Collections;

/// <summary>
/// Holds what the scenes share: the arrow last pressed ("r", "l", or "Arrow-" for none) and the spot a
/// tool was dragged from. It is there in every level with no scene object.
/// </summary>
public class GameManager {
	public static GameManager Instance = new GameManager ();
	public string arrowName = "Arrow-";
	public Vector3 oldPos;
}
