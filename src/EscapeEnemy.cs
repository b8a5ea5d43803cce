/*
 * Counts the waypoint-tagged triggers this object enters and shows the radar hover indicator; the
 * level fails once the count reaches EscapeWaypoint.
 */
using UnityEngine;

public class EscapeEnemy : MonoBehaviour {
	
	public int EscapeWaypoint;
	public int currentWaypoint;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	 void OnTriggerEnter(Collider col) {
	 	if(col.gameObject.tag == "Waypoint")
	 	{
	 		GameObject.Find("RadarArrows").GetComponent<RadarArrows>().hoverOnScreen = true;
			currentWaypoint += 1;
			// This is an equality check, so if currentWaypoint already starts above
			// EscapeWaypoint, later waypoints never fail the level.
			if(currentWaypoint == EscapeWaypoint)
			{
				GameObject.Find("RadarArrows").GetComponent<RadarArrows>().hoverOnScreen = false;
				GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed");
			}
		}
	 }
}
