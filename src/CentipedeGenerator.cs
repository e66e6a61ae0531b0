/*
 * Spawns centipedes at this object's position while the spider is attacking. Each time the
 * scheduled time passes it draws a new interval between 2.5 and 3.5 seconds, and only intervals
 * under 3, about half, spawn one, and then only once the score exceeds 2000.
 */
using UnityEngine;

public class CentipedeGenerator : MonoBehaviour
{

    public GameObject centipede;
    /// <summary>
    /// Starts at 0, so the first check passes as soon as the spider attacks.
    /// </summary>
    float generateNextPrey;
    float generationRate=0.1f;
    SpiderBossController Spider;
    int leastScoreToSpawnCentipede=2000;
    // Use this for initialization
    void Start()
    {
        Spider = GameObject.FindGameObjectWithTag("Player").GetComponent<SpiderBossController>();
    }

    // Update is called once per frame
    void Update()
    {

        // this is the function that generates the centipedes
        if (Time.time > generateNextPrey && Spider.isAttacking)
        {
            generationRate = UnityEngine.Random.Range(2.5f, 3.5f);
            generateNextPrey = Time.time + generationRate;
            if (generationRate < 3)
            {

                if (Spider.Score > leastScoreToSpawnCentipede)
                {

                    // Integer Range gives a whole-unit horizontal offset from -8 to 7.
                    Vector3 offset = new Vector2(Random.Range(-8,8), 0);
                    GameObject _centipede = Instantiate(centipede, transform.position + offset, Quaternion.identity) as GameObject;

                    // For spawns right of -6 this flips the x scale of the generator's own
                    // transform.
                    if (_centipede.transform.position.x > -6)
                    {
                        Vector3 theScale = transform.localScale;
                        theScale.x *= -1;
                        transform.localScale = theScale;
                    }



                    this.GeneratePrey(_centipede);
                }

            }
            
        }
    }

    /// <summary>
    /// Needs a Renderer and a PreyBase component on the prefab; sorting order -2 draws it behind,
    /// and speed is drawn between 3 and 4.
    /// </summary>
    void GeneratePrey(GameObject prey)
    {
        prey.GetComponent<Renderer>().sortingOrder = -2;
        prey.GetComponent<PreyBase>().speed = UnityEngine.Random.Range(3f, 4f);
    }

}
