/*
 * Drives the player's spider through one round in two phases. In the attacking phase it moves
 * sideways within fixed x limits and shoots webs. When the round timer runs out, the eating phase
 * begins: it walks to each trapped prey, eats it and returns to its start point. Prey report
 * themselves through AddPreys and lengthen the round through AddTimeToTimer, while each shot
 * shortens it by a second. Score and bonus are static and reset in Start. When the round ends or
 * the spider dies, WaitForRestartGame clears the prey, submits score plus bonus as a high score
 * and shows the game manager's buttons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SpiderBossController : MonoBehaviour
{
    public bool desktopGame;

    public GameObject projPrefab;
    public float projectileVelocity = 30f;

    public float fireRate = 1f;
    public float scatteredness = 1f;

    /// <summary>
    /// Scale on every web velocity. Start sets it to 1.1 raised to the stored integer level, so
    /// level 1 gives 1.1 and level 3 about 1.331.
    /// </summary>
    private float webSpeedMultiplier;

    public float attackRange = 3f;
    public float walkingSpeed = 3f;
    public float eatPreyWithInRange = 2f;

    /// <summary>
    /// Round length in seconds, counted from scene load. Trapped prey add to it and each shot
    /// subtracts one second.
    /// </summary>
    private float timeOfEachGame = 12f;
    private int tauntIndex;
    private bool attackingTime = true;
    private bool canShootWeb = true;
    /// <summary>
    /// Shared one-shot guard. It keeps the eating sequence from starting MovingBack twice, and the
    /// death methods clear it too, so whichever comes first blocks the other's one-time action.
    /// </summary>
    private bool goBackOnlyOnce = true;
    /// <summary>
    /// Lets WaitForRestartGame start once per scene, whichever of the idle check, the empty-list
    /// branch or DeathWaitForRestart reaches it first.
    /// </summary>
    private bool onlyFinishGameOnce = true;
    /// <summary>
    /// Guards the single copy of the score into bonusPoints.
    /// </summary>
    private bool onlyCalculateDoublePointsOnce = true;
    public AudioSource shootingAudio;
    public AudioClip[] taunts;

    /// <summary>
    /// Static like score, so both outlive the scene reload. Start resets both; this is set when
    /// eating begins.
    /// </summary>
    private static int bonusPoints;
    /// <summary>
    /// Seconds left in the round, recomputed every attacking frame. It goes negative at timeout,
    /// and the on-screen timer reads it.
    /// </summary>
    public float timeLapse;

    private bool shootWeb;
    private Animator anim;

    /// <summary>
    /// Static, so the value survives a scene reload. Start zeroes it, and trapped swans add to it
    /// through the Score property.
    /// </summary>
    private static int score = 0;
    public int Score
    {
        get { return score; }
        set { score = value; }

    }
    public int Bonus
    {
        get { return bonusPoints; }
    }

    private Transform shooter;

    public bool isAttacking
    {
        get { return attackingTime; }
        set { attackingTime = value; }
    }
    public float WebSpeedMultiplier
    {
        get { return webSpeedMultiplier; }
        set { webSpeedMultiplier = value; }
    }

    private float fireTimer;
    private Vector3 spiderOriginalLocation;
    private Quaternion spiderOriginalRotation;

    /// <summary>
    /// Eating-phase flags: toward-prey is set at timeout, and MovingBack swaps both so the spider
    /// walks home.
    /// </summary>
    private bool movingTowardPrey = false;
    private bool movingBackFromPrey = false;
    private GameObject prey;
    /// <summary>
    /// Index of the last prey switched to, so the switch coroutine starts once per index instead of
    /// every frame.
    /// </summary>
    private int previousPreyNumber;
    public bool gamefinished = false;
    private GameObject gameManager;

    /// <summary>
    /// Trapped prey GameObjects in capture order. Entry 0 is the first target of the eating walk.
    /// </summary>
    private ArrayList trappedPreys;
    private float speed;

    private bool isKilled;
    public bool IsKilled
    {
        get { return isKilled; }
    }



    void Awake()
    {
        anim = GetComponent<Animator>();

        // Seeds the stored web speed level at 1, so a first run starts at level 1 rather than
        // PlayerPrefs' default of 0.
        if (!PlayerPrefs.HasKey("webSpeedMultiplier"))
        {
            PlayerPrefs.SetInt("webSpeedMultiplier", 1);
        }
    }

    // Use this for initialization
    void Start()
    {
        int intMultiplier = PlayerPrefs.GetInt("webSpeedMultiplier");
        webSpeedMultiplier = SpeedIncrease(intMultiplier);
        Debug.Log(intMultiplier);

        Score = 0;
        bonusPoints = 0;
        trappedPreys = new ArrayList();

        shooter = transform.FindChild("Shooter");


        gameManager = GameObject.FindGameObjectWithTag("GameManager");

        // Home point. The idle check and the walk back after eating both measure against this
        // position.
        spiderOriginalLocation = transform.position;
        spiderOriginalRotation = transform.rotation;

        attackingTime = false;

        // Time.time counts from app start, not from scene load. A scene loaded later arms the
        // attack phase after ReadyToAttack's two-second delay, while a scene running from the very
        // start leaves the spider idle with shooting disabled.
        if (Time.time > 0.1f)
        {
            StartCoroutine(ReadyToAttack());
        }
        else
        {
            canShootWeb = false;
            attackingTime = false;
            gamefinished = false;
        }

    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("Attacking Time is " + attackingTime);
        #region Webslinging
        // A click or Space only raises a request flag. The flag stays set until a shot is allowed,
        // so a press during cooldown fires as soon as the cooldown ends.
        if (Input.GetMouseButtonDown(0))
        {
            shootWeb = true;
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            shootWeb = true;
        }

        if (Time.time > fireTimer && shootWeb && canShootWeb)
        {

            anim.SetTrigger("shooting");

            // With desktopGame set, shots go straight down; otherwise they aim at the mouse
            // position.
            if (desktopGame)
            {
                FireStraightDown();
            }
            else
            {
                Fire();
            }


            shootWeb = false;
            // Cooldown: with fireRate 1, a shot at t=5.0 blocks the next until after t=6.0.
            fireTimer = Time.time + fireRate;

        }
        #endregion

        var distanceFromStarting = Vector3.Distance(spiderOriginalLocation, transform.position);
        // Exact equality holds only on the start point itself. The walk back reaches it because
        // MoveTowards lands exactly on its target once within one step.
        if (distanceFromStarting == 0)
        {
            anim.SetTrigger("idling");

            if (gamefinished && onlyFinishGameOnce)
            {
                StartCoroutine(WaitForRestartGame(0f));
                onlyFinishGameOnce = false;
            }
        }

        if (attackingTime)
        {

            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            {

                Debug.Log("Moving Left");

                // Keyboard steps are 0.5 units per frame, not scaled by deltaTime, and are allowed
                // only while x lies inside -11.72 to -3.95. A step can pass the bound by up to
                // 0.5, for example from -4.0 to -3.5.
                if (transform.position.x > -11.72f)
                {

                    transform.Translate(-0.5f, 0, 0);
                }
            }
            else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {
                Debug.Log("Moving right");

                if (transform.position.x < -3.95f)
                {

                    transform.Translate(0.5f, 0, 0);
                }
            }

            // Tilt steering: the accelerometer x reading times 1.5 is applied per frame once it
            // passes a 0.1 dead zone, with the same x limits as the keys.
            speed = Input.acceleration.x * 1.5f;

            if (speed > 0.1f)
            {
                if (transform.position.x < -3.95f)
                {

                    transform.Translate(speed, 0, 0);
                }
            }
            else if (speed < -0.1f)
            {
                if (transform.position.x > -11.72f)
                {

                    transform.Translate(speed, 0, 0);
                }
            }

            // Shooting is enabled on every attacking frame and disabled on every other frame.
            canShootWeb = true;

            // timeSinceLevelLoad restarts the clock on each load. For example, 12 s plus two 6 s
            // swan rewards minus three shots gives 21 s, so at 15 s after load timeLapse is 6.
            timeLapse = timeOfEachGame - Time.timeSinceLevelLoad;
            if (timeLapse < 0)
            {
                // With nothing trapped, the round ends at once; otherwise the eating walk starts
                // on the next frame.
                if (trappedPreys.Count == 0)
                {
                    gamefinished = true;
                }

                movingTowardPrey = true;
                attackingTime = false;
            }

        }
        else
        {
            canShootWeb = false;

            if (trappedPreys.Count > 0)
            {

                if (movingTowardPrey && !movingBackFromPrey)
                {

                    // Runs once, on the first frame of the approach.
                    if (onlyCalculateDoublePointsOnce)
                    {
                        // The bonus equals the score at timeout, and both are submitted together,
                        // so 900 points at timeout record 1800.
                        bonusPoints = score;
                        gameManager.GetComponent<GameManager>().BonusPointsCountDown(0, bonusPoints);
                        onlyCalculateDoublePointsOnce = false;

                    }

                    // Counts prey already eaten. Once every one is eaten, the eating animation
                    // plays and MovingBack starts once.
                    int eatenCounter = 0;
                    for (int i = 0; i < trappedPreys.Count; i++)
                    {
                        var preyGameObj = (GameObject)trappedPreys[i];
                        if (!preyGameObj.GetComponent<PreyBase>().IsAlive)
                        {
                            eatenCounter++;
                        }
                    }

                    if (eatenCounter == trappedPreys.Count
                        && goBackOnlyOnce)
                    {
                        anim.SetTrigger("eating");
                        StartCoroutine(MovingBack());
                        goBackOnlyOnce = false;
                    }


                    // Finds the first prey still alive. Index 0 is targeted directly and flagged
                    // as first, so the spider walks straight at it. A later index gets a 0.7 s
                    // eating pause and then becomes the target, approached along x only.
                    for (int i = 0; i < trappedPreys.Count; i++)
                    {
                        var preyGameObj = (GameObject)trappedPreys[i];

                        if (preyGameObj.GetComponent<PreyBase>().IsAlive)
                        {
                            // previousPreyNumber starts at 0, so the first switch happens at index
                            // 1, and each later index starts the coroutine once.
                            if (i != 0 && i != previousPreyNumber)
                            {
                                previousPreyNumber = i;
                                StartCoroutine(EatPreyBeforeSwitchingTarget(preyGameObj));
                            }
                            if (i == 0) //first prey to move towards
                            {
                                prey = preyGameObj;
                                LookAtTarget(prey);
                                prey.GetComponent<PreyBase>().IsFirstPrey = true;
                                anim.SetTrigger("walking");
                            }
                            break; //only check prey with the lowest number
                        }
                    }

                    // During the 0.7 s switch pause, prey still holds the eaten target, so the
                    // spider stands still until the new one is assigned.
                    if (prey.GetComponent<PreyBase>().IsAlive)
                    {

                        if (prey.GetComponent<PreyBase>().IsFirstPrey)
                        {
                            var distance = CheckDistanceFromTarget(gameObject, prey);
                            if (distance > attackRange)
                            {
                                MoveToTarget(prey);
                            }
                            else //in attacking range
                            {

                                // In attack range, the first prey and every trapped prey within
                                // eatPreyWithInRange of it are eaten together. The first prey also
                                // matches itself at distance 0.
                                for (int i = 0; i < trappedPreys.Count; i++)
                                {
                                    var otherPrey = (GameObject)trappedPreys[i];
                                    var distanceBetweenPrey = CheckDistanceFromTarget(prey, otherPrey);
                                    if (distanceBetweenPrey < eatPreyWithInRange)
                                    {
                                        prey.GetComponent<PreyBase>().EatenBySpider();
                                        otherPrey.GetComponent<PreyBase>().EatenBySpider();
                                    }
                                }
                            }
                        }
                        else
                        {
                            MoveToTargetHorizontally(prey);
                        }
                    }


                }

                // Walks home at walkingSpeed per second. On arrival, the idle check at the top of
                // Update finishes the game, since MovingBack already set gamefinished.
                if (!movingTowardPrey && movingBackFromPrey)
                {
                    var distanceFromStart = Vector3.Distance(spiderOriginalLocation, transform.position);
                    if (distanceFromStart > 0)
                    {
                        transform.position = Vector2.MoveTowards(transform.position,
                    spiderOriginalLocation,
                    walkingSpeed * Time.deltaTime);
                    }

                }
            }
            else
            {
                // Reached when the list is empty outside the attack phase: a timeout with nothing
                // trapped, or after DestroyAllPreys cleared it.
                anim.SetTrigger("idling");

                if (gamefinished && onlyFinishGameOnce)
                {
                    StartCoroutine(WaitForRestartGame(0f));
                    onlyFinishGameOnce = false;
                }
            }

        }

        // L and R trigger the same 4-unit jumps as left and right swipes.
        if (Input.GetKeyDown(KeyCode.L))
        {
            SwipeToMove(true);
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            SwipeToMove(false);
        }
    }

    private float CheckDistanceFromTarget(GameObject spider, GameObject target)
    {
        return Vector3.Distance(target.transform.position, spider.transform.position);
    }
    private void MoveToTarget(GameObject target)
    {
        transform.position = Vector2.MoveTowards(transform.position,
           target.transform.position,
           walkingSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Used for prey after the first. It resets rotation to upright and slides along the spider's
    /// own y toward 0.3 units right of the target's x. On arrival, prey near the target are eaten
    /// as in the first-prey case.
    /// </summary>
    private void MoveToTargetHorizontally(GameObject target)
    {
        transform.rotation = Quaternion.identity;

        Vector2 targetPos = new Vector2(target.transform.position.x + 0.3f, transform.position.y);
        transform.position = Vector2.MoveTowards(transform.position,
            targetPos,
            walkingSpeed * Time.deltaTime);

        // Only x is compared; MoveTowards lands exactly on targetPos once within one step.
        if (transform.position.x == targetPos.x)
        {
            for (int i = 0; i < trappedPreys.Count; i++)
            {
                var otherPrey = (GameObject)trappedPreys[i];
                var distanceBetweenPrey = CheckDistanceFromTarget(prey, otherPrey);
                if (distanceBetweenPrey < eatPreyWithInRange)
                {
                    target.GetComponent<PreyBase>().EatenBySpider();
                    otherPrey.GetComponent<PreyBase>().EatenBySpider();
                }
            }
        }
    }

    /// <summary>
    /// atan2 gives the angle from +x, and adding 90 degrees turns the sprite so its local downward
    /// axis points at the target. A target straight below gives -90 + 90 = 0.
    /// </summary>
    private void LookAtTarget(GameObject target)
    {
        var targetPos = target.transform.position;
        Vector3 vectorToTarget = targetPos - transform.position;
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle + 90, Vector3.forward);
    }
    /// <summary>
    /// Called by trapped prey. Nothing here rejects duplicates; Swan guards with istrappedOnce so
    /// it registers once.
    /// </summary>
    public void AddPreys(GameObject prey)
    {
        trappedPreys.Add(prey);
    }

    /// <summary>
    /// Negative values shorten the round; each shot passes -1.
    /// </summary>
    public void AddTimeToTimer(float timeAdded)
    {
        timeOfEachGame += timeAdded;
    }

    /// <summary>
    /// Plays the eating animation, then after 0.7 s retargets and resumes walking.
    /// </summary>
    IEnumerator EatPreyBeforeSwitchingTarget(GameObject target)
    {
        anim.SetTrigger("eating");
        yield return new WaitForSeconds(0.7f);
        prey = target;
        anim.SetTrigger("walking");
    }

    /// <summary>
    /// Marks the game finished at once, then after 0.7 s of eating switches the phase flags to the
    /// walk home.
    /// </summary>
    IEnumerator MovingBack()
    {
        gamefinished = true;
        yield return new WaitForSeconds(0.7f);
        anim.SetTrigger("walking");
        movingBackFromPrey = true;
        movingTowardPrey = false;
    }

    /// <summary>
    /// The mouse point is converted to world space with z 0, made relative to the spider,
    /// normalised, and scaled by projectileVelocity and the multiplier. A 45-degree up-right aim at
    /// 30 and 1.1 gives about (23.3, 23.3).
    /// </summary>
    void Fire()
    {
        shootingAudio.Play();
        // Every shot costs one second of round time.
        AddTimeToTimer(-1f);
        GameObject clone;
        Vector3 mousePos = Input.mousePosition;
        mousePos.z = 0;
        mousePos = Camera.main.ScreenToWorldPoint(mousePos);
        mousePos = mousePos - transform.position;
        Vector2 vector = new Vector2(mousePos.x, mousePos.y);
        vector.Normalize();

        clone = Instantiate(projPrefab, shooter.transform.position, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
        clone.GetComponent<WebProjectile>().velocityVector =
            new Vector2(webSpeedMultiplier * vector.x * projectileVelocity, webSpeedMultiplier * vector.y * projectileVelocity);
    }

    /// <summary>
    /// Fixed downward velocity of projectileVelocity times the multiplier, for example (0, -33) at
    /// 30 and 1.1.
    /// </summary>
    void FireStraightDown()
    {
        shootingAudio.Play();
        AddTimeToTimer(-1f);
        GameObject clone;

        clone = Instantiate(projPrefab, shooter.transform.position, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
        clone.GetComponent<WebProjectile>().velocityVector =
            new Vector2(0, webSpeedMultiplier * -1 * projectileVelocity);

    }

    /// <summary>
    /// Same aiming as Fire, but from a given screen position such as a touch point.
    /// </summary>
    void Fire(Vector2 fingerPosition)
    {
        shootingAudio.Play();
        AddTimeToTimer(-1f);
        GameObject clone;
        Vector3 mousePos = fingerPosition;
        mousePos.z = 0;
        mousePos = Camera.main.ScreenToWorldPoint(mousePos);
        mousePos = mousePos - transform.position;
        Vector2 vector = new Vector2(mousePos.x, mousePos.y);
        vector.Normalize();

        clone = Instantiate(projPrefab, shooter.transform.position, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
        clone.GetComponent<WebProjectile>().velocityVector =
            new Vector2(webSpeedMultiplier * vector.x * projectileVelocity, webSpeedMultiplier * vector.y * projectileVelocity);

    }

    /// <summary>
    /// Exponential per stored level: level 0 gives 1 and level 2 gives 1.21.
    /// </summary>
    float SpeedIncrease(int speedMultiplier)
    {
        return Mathf.Pow(1.1f, speedMultiplier);
    }

    /// <summary>
    /// Jumps a fixed 4 units per call, with no phase check and none of the x limits used by
    /// steering.
    /// </summary>
    public void SwipeToMove(bool left)
    {
        if (left)
        {
            transform.Translate(-4, 0, 0);
        }
        else
        {
            transform.Translate(4, 0, 0);
        }
    }

    /// <summary>
    /// Pushes the spider once, ends the attack phase, clears prey and finishes the game two seconds
    /// later. If eating already cleared goBackOnlyOnce, the push is skipped.
    /// </summary>
    public void DeathByCentipede()
    {
        if (goBackOnlyOnce)
        {
            transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(600, 10000f));
            goBackOnlyOnce = false;
        }

        Debug.Log("Death by centipede");
        attackingTime = false;
        StartCoroutine(DeathWaitForRestart());
        DestroyAllPreys();
        isKilled = true;
    }
    public void Death()
    {
        attackingTime = false;
        if (goBackOnlyOnce)
        {
            anim.SetTrigger("death");
            goBackOnlyOnce = false;
        }
        // A solid collider and dynamic body let physics move the spider. DeathWaitForRestart
        // restores both after two seconds.
        GetComponent<Collider2D>().isTrigger = false;
        GetComponent<Rigidbody2D>().isKinematic = false;
        StartCoroutine(DeathWaitForRestart());
        DestroyAllPreys();
        isKilled = true;
    }

    IEnumerator DeathWaitForRestart()
    {
        yield return new WaitForSeconds(2f);
        GetComponent<Collider2D>().isTrigger = true;
        GetComponent<Rigidbody2D>().isKinematic = true;
        gamefinished = true;
        // The shared once-flag keeps the high score from being submitted again if the idle check
        // also fires.
        if (onlyFinishGameOnce)
        {
            StartCoroutine(WaitForRestartGame(0f));
            onlyFinishGameOnce = false;
        }

    }

    void DestroyAllPreys()
    {
        // The list is emptied too, so Update reads no destroyed prey afterwards.
        for (int i = 0; i < trappedPreys.Count; i++)
        {
            var preyGameObj = (GameObject)trappedPreys[i];
            Destroy(preyGameObj);
        }
        trappedPreys.Clear();

    }

    /// <summary>
    /// All callers pass 0. The high score is submitted before the wait, and the buttons are shown
    /// after it.
    /// </summary>
    IEnumerator WaitForRestartGame(float delayingTime)
    {
        DestroyAllPreys();
        gameManager.GetComponent<PlayerStatsGameScene>().UpdateHighScore(score + bonusPoints);

        yield return new WaitForSeconds(delayingTime);

        gameManager.GetComponent<GameManager>().ShowButtons();

    }

    /// <summary>
    /// Two seconds after load, movement and shooting open.
    /// </summary>
    IEnumerator ReadyToAttack()
    {
        yield return new WaitForSeconds(2f);
        attackingTime = true;
    }

}
