/*
 * A ball the player flings by dragging, with a dotted preview of its flight and events for idle,
 * fall and scored states. BallDown stores the press point, zeroes gravity and shows the aim dots;
 * BallHold redraws the predicted arc on each call; BallUp applies the same aim vector as an
 * impulse and restores gravity. BallHold and BallUp act only after BallDown has set isAiming, and
 * nothing responds again until StartPosition clears isFlying. Hitting the floor or dropping below
 * y -10 raises fall and respawns the ball at a random point in the start area.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ball : MonoBehaviour
{
    /// <summary>
    /// Static tuning values are shared by every ball; isActive gates all three input methods.
    /// </summary>
    public static bool isActive = true;
    public static float force = 1.0f;
    public static float aimTime = 0.8f;
    public static float gravity = 2.5f;
    public static int aimCount = 10;

    public GameObject aimDot;
    public GameObject shadow;
    public GameObject shade;
    /// <summary>
    /// Read only in Start, so changing it later has no effect on an existing ball.
    /// </summary>
    public static bool reverseAim = false;

    public AudioClip sfxHit;
    public AudioClip sfxRing;
    public AudioClip sfxRingBack;
    public AudioClip sfxDeck;
    public AudioClip sfxNet;
    public AudioClip sfxSwing;

    public delegate void ballStateHandler(ballStates newState);
    public static event ballStateHandler OnStateChange;
    public enum ballStates { idle, fall, scored };

    List<GameObject> aimPlots;
    GameObject startArea;
    BoxCollider2D startAreaCollider;

    Vector3 startPosWorld = new Vector3();
    Vector3 mousePosWorld = new Vector3();
    Vector3 targetPos = new Vector3();

    bool isFlying = false;

    /// <summary>
    /// Used as a running countdown in BallHold as well as the initial horizon.
    /// </summary>
    float aimPlotTime = 0.5f;
    float aimPlotStep;

    Vector2 aimVector = new Vector2();

    bool isAiming;

    int reverseAimCoef = 1;

    /// <summary>
    /// Set by the upper trigger and cleared by a score or a respawn, so a score needs the ball to
    /// pass the upper trigger before the lower one.
    /// </summary>
    bool isTrigger1Active = false;

    void Awake()
    {
        startArea = GameObject.FindGameObjectWithTag("StartArea");
        startAreaCollider = startArea.GetComponent<BoxCollider2D>();
    }

    void Start()
    {
        aimPlots = new List<GameObject>();
        for (var i = 0; i <= aimCount - 1; i++)
        {
            aimPlots.Add(Instantiate(aimDot, rigidbody2D.position, Quaternion.identity) as GameObject);
        }
        OnOffAimPlot(false);

        aimPlotTime = aimTime;
        // Spaces the dots evenly, e.g. 0.8 / 10 = 0.08, so the dots sit at times 0.8, 0.72, …
        // 0.08.
        aimPlotStep = aimPlotTime / aimPlots.Count;

        if (reverseAim) { reverseAimCoef = -1; }

        StartPosition();
 
    }

    void Update()
    {
        if (transform.position.y < -10) { Fall(); }
        // Shadow follows x on a fixed ground line, and both helpers are kept unrotated while the
        // ball spins.
        shadow.transform.position = new Vector2(transform.position.x, -4.7f);
        shadow.transform.rotation = Quaternion.identity;

        shade.transform.rotation = Quaternion.identity;
    }

    public void BallDown(Vector3 point)
    {
        if (isActive && !isFlying)
        {
            startPosWorld = point;

            isAiming = true;

            // Zero gravity holds the ball in place during aiming.
            rigidbody2D.fixedAngle = false;
            rigidbody2D.gravityScale = 0;

            targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            targetPos.z = transform.position.z;

            OnOffAimPlot(true);
        }
    }

    public void BallHold(bool isCorrect)
    {
        if (isActive && !isFlying && isAiming)
        {
            // An incorrect hold ends aiming and hides the dots, but they are still repositioned
            // once below.
            if (!isCorrect)
            {
                isAiming = false;
                OnOffAimPlot(false);
            }

            // Restarted on every call because the loop counts it down.
            aimPlotTime = aimTime;

            aimVector = AimVector();

            for (var i = 0; i < aimPlots.Count; i++)
            {
                aimPlots[i].transform.position = PlotTrajectoryAtTime(transform.position, aimVector, rigidbody2D.mass, gravity, aimPlotTime);
                aimPlotTime = aimPlotTime - aimPlotStep;
            }
        }
    }

    public void BallUp()
    {
        if (isActive && !isFlying && isAiming)
        {
            // isFlying blocks all input until StartPosition resets it.
            isFlying = true;
            isAiming = false;

            rigidbody2D.gravityScale = gravity;

            aimVector = AimVector();
            rigidbody2D.AddForce(aimVector, ForceMode2D.Impulse);
            rigidbody2D.AddTorque(-10.0f);

            audio.PlayOneShot(sfxSwing);

            OnOffAimPlot(false);
        }
    }

    public void NewPosition()
    {
        // Moved to the origin first, then StartPosition picks the random spawn point.
        gameObject.transform.position = Vector2.zero;
        StartPosition();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "floor") { Fall(); }
        if (col.gameObject.tag == "deck" && VelocityForSound()) { audio.PlayOneShot(sfxDeck); }
        if (col.gameObject.tag == "ring" && VelocityForSound()) { audio.PlayOneShot(sfxRing); }
        if (col.gameObject.tag == "ringBack" && VelocityForSound()) { audio.PlayOneShot(sfxRingBack); }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "triggerup") { isTrigger1Active = true; }

        if (col.gameObject.tag == "triggerdown")
        {
            audio.PlayOneShot(sfxNet);
            if (isTrigger1Active)
            {
                if (OnStateChange != null) { OnStateChange(ballStates.scored); }
                isTrigger1Active = false;
            }
        }        
    }

    void Fall()
    {
        if (OnStateChange != null) { OnStateChange(ballStates.fall); }
        StartPosition();
    }

    void StartPosition()
    {
        // Idle is raised before the physics reset, so listeners run while the ball is still at its
        // old position.
        if (OnStateChange != null) { OnStateChange(ballStates.idle); }
        rigidbody2D.position = GetRandomStartPosition();

        isTrigger1Active = false;
        rigidbody2D.gravityScale = 0;
        rigidbody2D.rotation = 0.0f;
        // Locking rotation and zeroing gravity and velocity leaves the ball motionless until the
        // next throw.
        rigidbody2D.fixedAngle = true;
        rigidbody2D.velocity = Vector2.zero;

        isFlying = false;
    }


    Vector2 GetRandomStartPosition()
    {
        // Collider size times scale, halved; e.g. size 2, scale 3 and center x 1 give x in [-2,
        // 4].
        float areaSizeHalfwidth = startAreaCollider.size.x / 2 * startArea.transform.localScale.x;
        float areaSizeHalfheight = startAreaCollider.size.y / 2 * startArea.transform.localScale.y;

        return new Vector2(Random.Range(startArea.transform.position.x - areaSizeHalfwidth, startArea.transform.position.x + areaSizeHalfwidth),
            Random.Range(startArea.transform.position.y - areaSizeHalfheight, startArea.transform.position.y + areaSizeHalfheight));
    }

    void OnOffAimPlot(bool enable)
    {
        for (var i = 0; i < aimPlots.Count; i++)
        {
            aimPlots[i].renderer.enabled = enable;
        }
    }

    bool VelocityForSound()
    {
        // Only rightward or upward motion above these speeds plays a collision sound.
        if (rigidbody2D.velocity.x > 0.5 | rigidbody2D.velocity.y > 1.5) { return true; } else { return false; }
    }

    public Vector2 AimVector()
    {
        mousePosWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The offset and final sign both flip with reverseAim; e.g. start (0,0), mouse (1,2),
        // coefficient 1 gives mouse (4,-4) and aim (-4,4) times force.
        mousePosWorld = mousePosWorld + new Vector3(3 * reverseAimCoef, -6 * reverseAimCoef, 0);

        return (startPosWorld - mousePosWorld) * force * reverseAimCoef;
    }

    public Vector2 PlotTrajectoryAtTime(Vector2 start, Vector2 startVelocity, float mass, float gravityCoef, float time)
    {
        // Standard projectile motion: an impulse divided by mass gives the start velocity, plus
        // half the scaled gravity times time squared; e.g. time 0.8 with coefficient 2.5 adds 0.8
        // times Physics2D.gravity.
        return start + startVelocity * time / mass + Physics2D.gravity * gravityCoef * time * time * 0.5f;
    }
}
