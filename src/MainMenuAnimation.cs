/*
 * Spawns grey menu prey at this object's position on a random schedule. Each time the scheduled
 * time passes, Update draws one random interval, schedules the next spawn after it and uses the
 * same number to choose a hamster or a raised swan.
 */
using UnityEngine;

public class MainMenuAnimation : MonoBehaviour {

    public GameObject swan;
    public GameObject hamster;
    float generateNextPrey;
    float generationRate = 2;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.time > generateNextPrey)
        {
            generationRate = Random.Range(1f, 10f);
            generateNextPrey = Time.time + generationRate;
            // The interval doubles as the choice: below 6 gives a hamster, above 6 a swan, and
            // exactly 6 gives nothing. For example, 3.2 spawns a hamster and schedules the next
            // spawn 3.2 s later.
            if(generationRate<6)
                GenerateHamster();
            else if(generationRate>6)
                GenerateSwan();
        }
    }

    void GenerateHamster()
    {
        GameObject enemyClone;

        enemyClone = Instantiate(hamster, transform.position, Quaternion.identity) as GameObject;
        enemyClone.GetComponent<PreyBase>().speed = Random.Range(4f, 6f);
        enemyClone.GetComponent<Renderer>().material.color = Color.grey;

    }
    void GenerateSwan()
    {
        // Random.Range with int arguments excludes the upper bound, so the swan starts 2 or 3
        // units higher.
        Vector3 flyingHeight = new Vector2(0,Random.Range(2,4));
        GameObject enemyClone;

        enemyClone = Instantiate(swan, transform.position + flyingHeight, Quaternion.identity) as GameObject;
        enemyClone.GetComponent<PreyBase>().speed = Random.Range(6f, 8f);
        enemyClone.GetComponent<Renderer>().material.color = Color.grey;


    }
}
