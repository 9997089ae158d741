// Stand-in for the iTween animation plug-in: named paths, and MoveTo along a path over a time
// with an ease, then the oncomplete message.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	public static Vector3[] GetPath(string requestedName)
	{
		foreach (var path in Engine.FindAll<iTweenPath>()) {
			if (path.pathName == requestedName) {
				return path.nodes.ToArray();
			}
		}
		Debug.Log("No path with that name (" + requestedName + ") exists!");
		return null;
	}
}

public class iTween : MonoBehaviour
{
	Vector3[] path;
	float time;
	float elapsed;
	string easeType;
	string oncomplete;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>
	/// Only path, time, easeType and oncomplete are read; iTween itself also accepts a target
	/// position and other keys.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.path = (Vector3[])args["path"];
		tween.time = Convert.ToSingle(args["time"]);
		tween.easeType = args["easeType"] as string;
		tween.oncomplete = args["oncomplete"] as string;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Mathf.Min(elapsed / time, 1);
		transform.position = PointOnPath(Ease(t));
		if (t >= 1) {
			Destroy(this);
			if (oncomplete != null) {
				gameObject.SendMessage(oncomplete);
			}
		}
	}

	float Ease(float t)
	{
		if (easeType == "easeInOutCubic") {
			return t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 3) / 2;
		}
		return t;
	}

	/// <summary>
	/// The point at that share of the path's length, straight between the nodes.
	/// </summary>
	Vector3 PointOnPath(float share)
	{
		float total = 0;
		for (int i = 1; i < path.Length; i++) {
			total += (path[i] - path[i - 1]).magnitude;
		}
		// Here the tween moves straight between nodes, while iTween itself moves along a smooth
		// curve through a path's nodes.
		float left = share * total;
		for (int i = 1; i < path.Length; i++) {
			float length = (path[i] - path[i - 1]).magnitude;
			if (left <= length && length > 0) {
				return Vector3.Lerp(path[i - 1], path[i], left / length);
			}
			left -= length;
		}
		return path[path.Length - 1];
	}
}
