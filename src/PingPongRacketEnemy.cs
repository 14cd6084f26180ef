/*
 * Drives the opponent. Its racket follows the ball each frame, its shot clips are timed so the
 * effective hit lands when the ball arrives, and its idle clip loops while waiting for a serve.
 * Init must run before AnimateShoot, since it records each clip's length, which the playback speed
 * is computed from. Start falls back to the manager's ball when none is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class PingPongRacketEnemy : MonoBehaviour 
{
    public PingPongBall ball;
	public Animation animationPongiste;
	public string clipAnimIdle;
    public string clipAnimShotFail;
    public float clipAnimShotFailInitSpeed;
	[System.Serializable]
	public class SHOOTANIM
	{
		public string clipAnimShotName;
		/// <summary>
		/// Fraction of the clip's length at which the shot hits, used to time the clip to the ball.
		/// </summary>
		public float relativeAnimTimeEffectiveShot;
		/// <summary>
		/// Clip length in seconds, filled by Init.
		/// </summary>
		[HideInInspector] public float clipAnimShotInitSpeed;
	}
	public List<SHOOTANIM> listShootAnims = new List<SHOOTANIM>();
	[HideInInspector] public int currShootAnimIndex;
	
	public string racketName;
	public Transform racket;
	
	public float racketLerpSpeed;

    public void SetService()
    {
        animationPongiste.Stop();
        animationPongiste[clipAnimIdle].wrapMode = WrapMode.Loop;
        animationPongiste.Play(clipAnimIdle);
    }

    void Start()
    {
        if (ball == null)
        {
            ball = PingPongManager.manager.ball;
        }
    }
	
    // Moved to separate function to allow for "reinitialization"
	public void Init()
    {

        // animation init
        for (int i = 0; i < listShootAnims.Count; i++)
        {
            AnimationState state = animationPongiste[listShootAnims[i].clipAnimShotName];
            if (state != null)
                listShootAnims[i].clipAnimShotInitSpeed = state.clip.length;
        }
	}
	
	/// <summary>
	/// Picks one of the shot clips and times it so that its effective shot lands after duration.
	/// </summary>
	public void AnimateShoot(Vector3 targetPt, float duration)
	{
		// Integer Random.Range excludes its upper bound, so every index of the list can be picked.
		currShootAnimIndex = Random.Range(0, listShootAnims.Count);
		SHOOTANIM shot = listShootAnims[currShootAnimIndex];
		animationPongiste[shot.clipAnimShotName].wrapMode = WrapMode.Once;
		animationPongiste[shot.clipAnimShotName].time = 0;
		// Example: a 1.5 s clip with a fraction of 0.4 and a 0.8 s flight gets speed 0.75, so its
		// 0.6 s mark, the 40% point, is reached as the ball arrives.
		animationPongiste[shot.clipAnimShotName].speed = shot.clipAnimShotInitSpeed * shot.relativeAnimTimeEffectiveShot / duration;
	}
	
	void Update()
	{
        // Si la balle est derrière le joueur, le mouvement s'arrete
        if (PingPongManager.manager != null && PingPongManager.manager.racketPlayer != null &&
            Mathf.Abs(ball.transform.position.z - PingPongManager.manager.racketPlayer.transform.position.z) < 0.2f)
            return;

        // The ball is held just inside ±screenMaxXWorld before the racket closes racketLerpSpeed
        // of the remaining gap; at 0.1 that is 10% per frame.
        if(ball.transform.position.x < - Constants.screenMaxXWorld )
            ball.transform.position = new Vector3(-Constants.screenMaxXWorld + Constants.epsilon, ball.transform.position.y, ball.transform.position.z);
		if(ball.transform.position.x > Constants.screenMaxXWorld )
			ball.transform.position = new Vector3(Constants.screenMaxXWorld - Constants.epsilon, ball.transform.position.y, ball.transform.position.z);
			
		racket.position = Vector3.Lerp(racket.position, ball.transform.position, racketLerpSpeed);
	}
	
	public void InstantiateGFX()
	{
        transform.localPosition = new Vector3(1.2f, 0, 1.2f);
        transform.localEulerAngles = new Vector3(0, 0, 170);
	}
	
}
