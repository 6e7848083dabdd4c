/*
 * Keeps a score shown on the ScoreBoard child's text mesh. Every frame it records whether the
 * player stands within peopleStandRadius of the podium along x.
 */
using UnityEngine;

public class Podium : MonoBehaviour {
	
	public int score;
	GameObject scoreText;
	GameObject player;
	public bool isPlayerBackpodium;
	public float peopleStandRadius;
	public int intervalValue;
	
	// Use this for initialization
	void Start () {
		scoreText = gameObject.transform.Find ("ScoreBoard").GetChild(0).gameObject;
		scoreText.GetComponent<TextMesh> ().text = score + string.Empty;
		player = GameObject.Find ("Player") ?? FindObjectOfType<PlayerPD> ().gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		scoreText.GetComponent<TextMesh> ().text = score + string.Empty;
		checkPlayer ();
	}

	public void addScore() {
		score = score + intervalValue;
	}

	public void subScore() {
		// Never goes below zero: a score of 3 with an interval of 5 gives 0.
		score = score - intervalValue < 0 ? 0 : score - intervalValue;
	}

	void checkPlayer ()
	{
		// Recomputed every Update, so a value set from elsewhere lasts only until the next frame.
		if (Mathf.Abs (player.transform.position.x - gameObject.transform.position.x) <= peopleStandRadius) {
			isPlayerBackpodium = true;
		} else {
			isPlayerBackpodium = false;
		}
	}

}
