// Stand-in for iTween, not its code: MoveTo puts a fresh iTween component on the object that moves it at a
// steady "speed" to "x" or along a "path", once or back and forth ("looptype" pingPong), then takes itself off.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	public enum LoopType { pingPong }

	List<Vector3> points;
	int next = 1, step = 1;
	float speed;
	bool pingPong;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Replaces any iTween on the object; the move starts from where the object is now.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Destroy(target.GetComponent<iTween>());
		var move = target.AddComponent<iTween>();
		Vector3 at = target.transform.position;
		move.points = new List<Vector3> { at };
		if (args.ContainsKey("path")) move.points.AddRange((Vector3[])args["path"]);
		else move.points.Add(new Vector3(System.Convert.ToSingle(args["x"]), at.y, at.z));
		move.speed = System.Convert.ToSingle(args["speed"]);
		move.pingPong = args.ContainsKey("looptype");
	}

	private void Update()
	{
		float left = speed * Time.deltaTime;
		while (left > 0)
		{
			Vector3 to = points[next], d = to - transform.position;
			float dist = (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			if (dist > left)
			{
				transform.position = transform.position + d * (left / dist);
				return;
			}
			transform.position = to;
			left -= dist;
			if (next + step < 0 || next + step >= points.Count)
			{
				if (!pingPong)
				{
					Destroy(this);
					return;
				}
				step = -step;
			}
			next += step;
		}
	}
}

/// <summary>A path placed in the scene: its name and nodes, as a scene file would set them.</summary>
public class iTweenPath : MonoBehaviour
{
	public string pathName;
	public Vector3[] nodes;

	public static Vector3[] GetPath(string name)
	{
		foreach (var g in Engine.objects)
		{
			var path = g.GetComponent<iTweenPath>();
			if (path != null && path.pathName == name) return path.nodes;
		}
		return null;
	}
}
