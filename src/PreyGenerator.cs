/*
 * Spawns prey at its own position while the spider is attacking, at random gaps of 2.5 to 3.5 s.
 * The drawn gap also decides what spawns, and a right-side generator flips each spawn and draws it
 * lower.
 */
using UnityEngine;

public class PreyGenerator : MonoBehaviour {


	public bool IsLeftGenerator = true;
	public GameObject[] preys; 
	public GameObject swan;
	public GameObject explosiveSpider;
	private float generateNextPrey;
	private float generationRate = 2.0F;

	private GameObject Spider;

	// Use this for initialization
	void Start () {
		Spider = GameObject.FindGameObjectWithTag ("Player");
	}

	// Update is called once per frame
	void Update () {
		if (Time.time > generateNextPrey && Spider.GetComponent<SpiderBossController>().isAttacking) {

			generationRate = Random.Range (2.5F, 3.5F);

			generateNextPrey = Time.time + generationRate;

			// Below 3.4 (about 90%) a random prey spawns, above it an explosive spider; above 3.3
			// (about 20%) a swan is added, so 3.45 gives both.
			if (generationRate < 3.4) {
				GameObject prey = Instantiate(preys[Random.Range(0, preys.Length)], transform.position, Quaternion.identity) as GameObject;
				GeneratePrey(prey);
			} else if (generationRate > 3.4) {
				GameObject espider = Instantiate(explosiveSpider, transform.position, Quaternion.identity) as GameObject;
				GeneratePrey(espider);
			}

			if (generationRate > 3.3) {
				GenerateSwan();
			}

		}
	
	}

	private void GeneratePrey(GameObject prey) {
		// Integer Random.Range excludes the top: order 23 or 24 here, 13 or 14 on the right.
		prey.GetComponent<Renderer> ().sortingOrder = Random.Range (23, 25);
		prey.GetComponent<PreyBase> ().speed = Random.Range (4.0F, 6.0F);
		if (!IsLeftGenerator) {
			prey.GetComponent<PreyBase> ().Flip ();
			prey.GetComponent<Renderer> ().sortingOrder = Random.Range (13, 15);
		}
	}

	private void GenerateSwan() {
		// Swans appear 2 or 3 units above the spawn point.
		Vector3 offset = new Vector2 (0, Random.Range (2, 4));
		GameObject swanObj = Instantiate (swan, transform.position + offset, Quaternion.identity) as GameObject;
		swanObj.GetComponent<Renderer> ().sortingOrder = Random.Range (23, 25);
		swanObj.GetComponent<PreyBase> ().speed = Random.Range (6.0F, 8.0F);
		if (!IsLeftGenerator) {
			swanObj.GetComponent<PreyBase> ().Flip ();
			swanObj.GetComponent<Renderer> ().sortingOrder = Random.Range (13, 15);
		}
	}
}
