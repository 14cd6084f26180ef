/*
 * Holds the player racket's serving and shooting state and plays its serve and shot clips,
 * choosing the left or right clip by the side rotationPoint is on. PingPongManager calls Init,
 * SetService, Serve and Shoot as the match runs; the relay component calls ShotFinished and
 * ServiceFinished by message. Serve and Shoot share one trail and sound rule. The serve hit, at
 * nExchanges 0, plays the serve sound and sets timeLatestHit to -1. Later hits play the shot sound
 * and record the time, and a trail shows only when more than 0.6 s have passed since the previous
 * recorded time.
 */
using UnityEngine;
using System.Collections.Generic;

public class PingPongRacket : MonoBehaviour {

    public enum RACKETSPEED{normal, fast};
    public RACKETSPEED racketSpeed;

    public Transform rotationPoint;
	public PingPongBall ball;
	
	public Animation animationPongiste;
	private float clipAnimLeftMoveInitSpeed;
	private float clipAnimRightMoveInitSpeed;

	public string clipAnimLeftIdle;
	public string clipAnimLeftMove;
	public string clipAnimLeftServe;
	public string clipAnimLeftShot01;
	public string clipAnimLeftShot02;

	public string clipAnimRightIdle;
	public string clipAnimRightMove;
	public string clipAnimRightServe;
	public string clipAnimRightShot01;
	public string clipAnimRightShot02;
	
	public string racketName;
	public Transform racket;
	private float lateralIncMove;
	public float ampMoveXService;
	public float ampMoveX;

    /// <summary>
    /// Playback speed given to the shot clips.
    /// </summary>
    public float coefTimeAnimShot;
    /// <summary>
    /// Set by Shoot and kept within 0 to 0.15.
    /// </summary>
    [HideInInspector] public float shotHeight;
	
	public BoxCollider boxCollider;
	
	/// <summary>
	/// Time.time of the latest hit after the serve, or -1 after the serve hit.
	/// </summary>
	float timeLatestHit;
	/// <summary>
	/// Stays false until the first Serve, so that serve never shows a trail.
	/// </summary>
	bool hasServedAtLeastOnce = false;
	
	void Start () {
	}
	
	public void Init()
	{
		isShooting = false;
		isServing = false;
	}


    // PrivateVar
    #region PrivateVar
	private int fingerID;
	private bool fingerIsDown = false;
    private bool fingerVertMove = false;
	/// <summary>
	/// SetService, Serve and Shoot set these two flags, and Init clears both.
	/// </summary>
	private bool isShooting = false;
	private bool isServing = false;
	
	float timeLatestFingerVerticalMove;
	List<FINGERPOS> listFingerPos = new List<FINGERPOS>();
    #endregion




    #region Methods
    /// <summary>
    /// Puts the racket into serving state; the idle clips loop until ShotFinished or
    /// ServiceFinished makes them play once.
    /// </summary>
    public void SetService()
    {
        fingerIsDown = false;
        fingerVertMove = false;
        isShooting = false;
        isServing = true;
        animationPongiste[clipAnimLeftIdle].wrapMode = WrapMode.Loop;
        animationPongiste[clipAnimRightIdle].wrapMode = WrapMode.Loop;
    }


    public void Serve()
    {
        isServing = false;
        isShooting = false;

        // The trail only shows when the previous hit is more than 0.6 s old; timeLatestHit of -1
        // after a first serve always passes this time test.
        if (hasServedAtLeastOnce && Time.time - timeLatestHit > 0.6f)
        {
            ball.SetTrail(PingPongBall.TRAIL.low);
        }

        fingerIsDown = false;
        fingerVertMove = false;

		// anim
        if (rotationPoint.transform.localPosition.x < 0)
        {
			// A negative local x of rotationPoint means the left side, so the left serve clip
			// restarts from time 0 at normal speed.
			animationPongiste[clipAnimLeftServe].wrapMode = WrapMode.Once;
			animationPongiste[clipAnimLeftServe].speed = 1.0f;
			animationPongiste[clipAnimLeftServe].time = 0;
        }
        else
        {
			animationPongiste[clipAnimRightServe].wrapMode = WrapMode.Once;
			animationPongiste[clipAnimRightServe].speed = 1.0f;
			animationPongiste[clipAnimRightServe].time = 0;
        }


        // PingPongSoundScape exception :
        if (PingPongManager.manager.nExchanges == 0)
        {
            // The sound manager may be absent, hence the null checks; exchange 0 gets the serve
            // sound and later hits get the shot sound.
            if (PingPongSoundScapeManager.manager != null)
                PingPongSoundScapeManager.manager.Serve();
            timeLatestHit = -1.0f;
        }
        else
        {
            if (PingPongSoundScapeManager.manager != null)
                PingPongSoundScapeManager.manager.Shoot();
			timeLatestHit = Time.time;
        }
        hasServedAtLeastOnce = true;
    }
	
	// Update is called once per frame
	void Update () {
	}
	
    /// <summary>
    /// Switches the idle clips to play once; the shot sound plays again only while the ball's world
    /// z is negative.
    /// </summary>
    void ShotFinished()
    {
        // the shot has just been performed
        animationPongiste[clipAnimLeftIdle].wrapMode = WrapMode.Once;
        animationPongiste[clipAnimRightIdle].wrapMode = WrapMode.Once;
		
		// PingPongSoundScape exception :
        if (PingPongSoundScapeManager.manager != null)
            if (ball.transform.position.z < 0)
                PingPongSoundScapeManager.manager.Shoot();
    }

    void ServiceFinished()
    {
        // the serve shot has just been performed
        animationPongiste[clipAnimLeftIdle].wrapMode = WrapMode.Once;
        animationPongiste[clipAnimRightIdle].wrapMode = WrapMode.Once;
    }

    public void InstantiateBooster() {
    }

	class FINGERPOS
    {
        public FINGERPOS(int fingerID, Vector2 pos, float time)
        {
            this.time = time;
            this.fingerID = fingerID;
        }
        public float time;
        public int fingerID;
    }

    public void InstantiateGFX()
    {
        transform.localPosition = new Vector3(1.2f, 0, -1);
        rotationPoint.transform.localEulerAngles = new Vector3(0, 0, -44);
    }

    internal void Shoot()
    {
        isServing = false;
        isShooting = true;

        if (hasServedAtLeastOnce && Time.time - timeLatestHit > 0.6f)
        {
            ball.SetTrail(PingPongBall.TRAIL.high);
        }

        // The racket motion estimate uses the shortest ball flight time.
        float motionTime = PingPongVariables.manager.minBallMvtTime;
        if (racketSpeed == RACKETSPEED.normal)
        {
            // le déplacement du bonhomme n'est pas forcément achevé
            float movementPongisteAndRacket = (Mathf.Abs(rotationPoint.transform.parent.localPosition.x) / 2 * PingPongVariables.manager.coefSpeedRacketFollowFinger * motionTime);

            // At normal speed the racket's y is lowered by half of the parent's |x| times
            // coefSpeedRacketFollowFinger times minBallMvtTime. A racket y of 0.5 and a drop of
            // 0.05 give 9, then 0.5 after the division by 18, which is clamped to 0.15.
            shotHeight = ((racket.localPosition + new Vector3(0, -movementPongisteAndRacket, 0)).y) * 20;
        }
        else
        {
            // le déplacement du bonhomme est complétement le même que celui de la raquette
            shotHeight = (racket.localPosition.y * 20);
        }

        // Descente de l'index en Y pour le feedback haut bas
        // position_index_au_moment_impact / facteur_de_limitation
        shotHeight = shotHeight / 18;

        // Réglage maximum de la hauteur de l'angle d'impact de la balle en fonction du déplacement de l'index
        if (shotHeight > 0.15f)
            shotHeight = 0.15f;

        // Negative heights become 0, so shotHeight always ends between 0 and 0.15.
        if (shotHeight < 0.0f)
            shotHeight = 0;


        // positionnement de la raquette
        if (rotationPoint.transform.localPosition.x < 0)
        {
			// Unlike the serve clip, the shot clip plays at coefTimeAnimShot.
			animationPongiste[clipAnimLeftShot01].wrapMode = WrapMode.Once;
			animationPongiste[clipAnimLeftShot01].speed = coefTimeAnimShot;
			animationPongiste[clipAnimLeftShot01].time = 0;
        }
        else
        {
			animationPongiste[clipAnimRightShot01].wrapMode = WrapMode.Once;
			animationPongiste[clipAnimRightShot01].speed = coefTimeAnimShot;
			animationPongiste[clipAnimRightShot01].time = 0;
        }


        // PingPongSoundScape exception :
        if (PingPongManager.manager.nExchanges == 0)
        {
            if (PingPongSoundScapeManager.manager != null)
                PingPongSoundScapeManager.manager.Serve();
            timeLatestHit = -1.0f;
        }
        else
        {
            if (PingPongSoundScapeManager.manager != null)
                PingPongSoundScapeManager.manager.Shoot();
			timeLatestHit = Time.time;
        }
    }
	#endregion
}
