/*
 * Adds each score to a running total and shows it with the last distance, in whole metres.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	public int score;
	public float distance;

	public void AddScore (int score, float distance) {
		this.score += score;
		this.distance = distance;
		GetComponent<Text> ().text = "Score: " + this.score + "  Distance: " + distance.ToString ("0") + " m";
	}
}
