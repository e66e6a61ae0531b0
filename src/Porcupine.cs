using UnityEngine;

public class Porcupine : PreyBase {

	protected void Trapped () {
		if (!istrappedOnce) {
			isTrapped = true;
			GetComponent<Collider2D>().enabled = false;
			GetComponent<Renderer> ().sortingOrder = 0;
			Spider.GetComponent<SpiderBossController>().AddPreys(this.gameObject);
			// Uses the base time and score rewards (TIMER_ADD_WHEN_CAUGHT, POINT_VALUE); the only
			// difference from the base is where the web is placed.
			Spider.GetComponent<SpiderBossController>().AddTimeToTimer (TIMER_ADD_WHEN_CAUGHT);
			anim.enabled = false;
			// The web is offset half a unit along the facing direction so that it sits over the
			// body after a flip.
			GameObject web = Instantiate (Web, this.transform.position + new Vector3 (0.5f * direction, 0, 0), Quaternion.identity) as GameObject;
			Instantiate (Points, transform.position, Quaternion.identity);

			Spider.GetComponent<SpiderBossController>().Score += POINT_VALUE;
			web.transform.parent = transform;
			istrappedOnce = true;
		}
	}
}
