/*
 * A prey that gives 4 s of timer and 200 points when trapped, twice the PreyBase defaults of 2 s
 * and 100.
 */
using UnityEngine;

public class Hamster : PreyBase {

	private float timeReward = 4.0f;
	private int score = 200;

	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes the top, so this is 0 or 1: half of hamsters turn back 1.5
		// s after spawning.
		if (Random.Range (0, 2) == 1) {
			StartCoroutine (Flip (1.5f));
		}
	}

	private void Trapped () {
		if (!istrappedOnce) {
			isTrapped = true;
			GetComponent<Collider2D>().enabled = false;
			GetComponent<Renderer>().sortingOrder = 0;
			Spider.GetComponent<SpiderBossController>().AddPreys(this.gameObject);
			Spider.GetComponent<SpiderBossController>().AddTimeToTimer (timeReward);
			anim.enabled = false;
			GameObject web = Instantiate (Web, this.transform.position, Quaternion.identity) as GameObject;
			Instantiate(Points, transform.position, Quaternion.identity);

			Spider.GetComponent<SpiderBossController>().Score += score;
			web.transform.parent = transform;
			istrappedOnce = true;
		}
	}
}
