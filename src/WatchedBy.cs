using UnityEngine;
using System.Collections.Generic;

public class WatchedBy : MonoBehaviour {

	// Who sees this enemy die: watchers raise the alert only when allowWatchedBy is set.
	public GameObject[] watchedBy = new GameObject[0];
	public bool allowWatchedBy;
	public List<GameObject> watchedByPatrol = new List<GameObject> ();
}
