/*
 * Runs a ping-pong match as a step machine shared through the static manager. The step goes from
 * starter to service, then alternates between racketEnemy and racketPlayer while the ball flies,
 * becomes outside once the ball is missed, and end when the match closes. Init places the rackets
 * and resets the scores, and SetService shows the ball and rackets for a serve.
 * RacketPlayerHitBall, called from the racket trigger, drives each exchange through coroutines
 * that move the ball and award points. nExchanges counts hits since the serve and also lets a
 * running flight coroutine detect that a newer hit has replaced it. Each point shows a marker
 * under Overprint, waits, then hides the ball and rackets before the next serve.
 */
using UnityEngine;
using System.Collections;

public class PingPongManager : MonoBehaviour
{
    float boosterCoef1;
    bool boosterCoef1SetupOK;
    float boosterCoef2;
    bool boosterCoef2SetupOK;

	public static PingPongManager manager;

	public enum STEP {starter, service, outside, racketPlayer, racketEnemy, end};
	[HideInInspector] public STEP step;
	
	/// <summary>
	/// Init draws a random count only while this is below nMinEnemyPositions; SetService zeroes it,
	/// so the next Init draws again.
	/// </summary>
	[HideInInspector] public int nEnemyPositions;

	public float speedBallService;
	
	public Transform targetEnemySide;
	public Transform targetPlayerSide;

	/// <summary>
	/// SetService sets this to -1, so the serve's hit counts as exchange 0 and each later player
	/// hit adds one.
	/// </summary>
	[HideInInspector] public int nExchanges;
	
	public float coefSpeedServiceAnim;
	
	private enum SIDE {right, left, none};

	public int scorePlayer;
	public int scoreEnemy;
	
	public PingPongRacket racketPlayer;
	public PingPongRacketEnemy racketEnemy;
	
	public PingPongBall ball;
	
	public float relTimeEffectiveService;
		
	void Awake()
	{
		manager = this;

        // The ball and the player racket stay hidden until SetService; the booster sprite is shown
        // with all three of its fill levels off.
        Utils.FastSetActive(ball.gameObject, false);
        Utils.FastSetActive(racketPlayer.gameObject, false);
        Utils.FastSetActive(transform.Find("boosterSprite").gameObject, true);
        Utils.FastSetActive(transform.Find("boosterSprite/100pct").gameObject, false);
        Utils.FastSetActive(transform.Find("boosterSprite/50pct").gameObject, false);
        Utils.FastSetActive(transform.Find("boosterSprite/0pct").gameObject, false);
	}
	
	void SetScore()
	{
		scorePlayer = 0;
		scoreEnemy = 0;
	}

	public void Init()
	{
		step = STEP.starter;
	
		// random number of ball position
		if(nEnemyPositions < PingPongVariables.manager.nMinEnemyPositions)
			nEnemyPositions = Mathf.FloorToInt(Random.Range(PingPongVariables.manager.nMinEnemyPositions, PingPongVariables.manager.nMaxEnemyPositions + 1f));
		
		
		// random position of the 2 players
		racketEnemy.transform.localPosition = Utils.RandomPosOnTwoPoints(new Vector2(-0.65f, 0.15f), new Vector2(-0.15f, 0.275f));
		// The player racket mirrors the enemy through the origin: an enemy at (-0.4, 0.2, 0) puts
		// the player at (0.4, -0.2, 0).
		racketPlayer.transform.localPosition = new Vector3(-racketEnemy.transform.localPosition.x, -racketEnemy.transform.localPosition.y, -racketEnemy.transform.localPosition.z);
		
		
		// animation of ending physics of racket can't be modified at runtime ! We have to :
		//		- parent it to its rotationObject
		//		- adjust the euler angles of the single keyframes
		//		- re add it to the pongiste GFX parent
		
		// setup the rotaion parents of the rackets
		racketPlayer.rotationPoint.parent.parent = targetPlayerSide;
		
		// parent the rackets to their rotation objects
		racketPlayer.rotationPoint.parent.parent = racketPlayer.transform;
	
		// then re-add then to the GFX parent
		racketEnemy.InstantiateGFX();
		racketPlayer.InstantiateGFX();
		
		SetScore();

        racketPlayer.boxCollider.enabled = true;

        // Refreshes the tuning values that the exchange code reads from PingPongVariables.
        PingPongVariables.manager.Init();
	}
	
	void ActionIsOver()
	{
		// The end step stops PingPongBall's own movement and makes RacketPlayerHitBall ignore hits
		// before AthleticEvent closes the event.
		step = PingPongManager.STEP.end;
		AthleticEvent.manager.ActionIsOver();
	}
	
	public void SetService()
	{
		// -1 makes the serve's hit exchange 0, which PingPongRacket.Serve treats as the serve for
		// its sound and trail timing.
		nExchanges = -1;
		nEnemyPositions = 0;
		ball.gameObject.SetActive(true);
		racketPlayer.gameObject.SetActive(true);
		racketEnemy.gameObject.SetActive(true);
		ball.PositionService();

        racketPlayer.SetService();
		racketEnemy.SetService();
	}

	IEnumerator EnemyWinOnePoint()
	{
        // point_01 to point_04 are the enemy's markers; the search runs from the manager
        // singleton, which is this object once Awake has run.
        GameObject point_01 = PingPongManager.manager.transform.Find("Overprint/point_01").gameObject;
        GameObject point_02 = PingPongManager.manager.transform.Find("Overprint/point_02").gameObject;
        GameObject point_03 = PingPongManager.manager.transform.Find("Overprint/point_03").gameObject;
        GameObject point_04 = PingPongManager.manager.transform.Find("Overprint/point_04").gameObject;

		// If the enemy already leads by two or more before this point, the highest shown marker is
		// hidden; otherwise the highest hidden one is shown. At 1–3 the test is 2 < 3, so a marker
		// is hidden; at 2–2 a marker appears.
		if(scorePlayer + 1 < scoreEnemy)
        {
                 if (point_04.gameObject.activeSelf) point_04.gameObject.SetActive(false);
            else if (point_03.gameObject.activeSelf) point_03.gameObject.SetActive(false);
            else if (point_02.gameObject.activeSelf) point_02.gameObject.SetActive(false);
            else if (point_01.gameObject.activeSelf) point_01.gameObject.SetActive(false);
        }
        else
        {
            if (!point_04.gameObject.activeSelf) point_04.gameObject.SetActive(true);
            else if (!point_03.gameObject.activeSelf) point_03.gameObject.SetActive(true);
            else if (!point_02.gameObject.activeSelf) point_02.gameObject.SetActive(true);
            else if (!point_01.gameObject.activeSelf) point_01.gameObject.SetActive(true);
        }

        ball.SetTrail(PingPongBall.TRAIL.none);
		SetService();
		// The point stays on screen for 2.5 s; scoreEnemy only rises after the wait, so the marker
		// test above used the score from before this point.
		yield return new WaitForSeconds(2.5f);
        // Back to service: the next touch on a pattern point calls SetService and shows the ball
        // and rackets again.
        step = STEP.service;
        racketPlayer.gameObject.SetActive(false);
        ball.gameObject.SetActive(false);
        racketEnemy.gameObject.SetActive(false);


		scoreEnemy ++;
	}
	
	IEnumerator PlayerWinOnePoint()
	{
        // Mirrors EnemyWinOnePoint for the player's markers point_05 to point_08 and for
        // scorePlayer.
        GameObject point_05 = PingPongManager.manager.transform.Find("Overprint/point_05").gameObject;
        GameObject point_06 = PingPongManager.manager.transform.Find("Overprint/point_06").gameObject;
        GameObject point_07 = PingPongManager.manager.transform.Find("Overprint/point_07").gameObject;
        GameObject point_08 = PingPongManager.manager.transform.Find("Overprint/point_08").gameObject;

		if(scoreEnemy + 1 < scorePlayer)
        {
                 if (point_08.gameObject.activeSelf) point_08.gameObject.SetActive(false);
            else if (point_07.gameObject.activeSelf) point_07.gameObject.SetActive(false);
            else if (point_06.gameObject.activeSelf) point_06.gameObject.SetActive(false);
            else if (point_05.gameObject.activeSelf) point_05.gameObject.SetActive(false);
        }
        else
        {
                 if (!point_08.gameObject.activeSelf) point_08.gameObject.SetActive(true);
            else if (!point_07.gameObject.activeSelf) point_07.gameObject.SetActive(true);
            else if (!point_06.gameObject.activeSelf) point_06.gameObject.SetActive(true);
            else if (!point_05.gameObject.activeSelf) point_05.gameObject.SetActive(true);
        }

        ball.SetTrail(PingPongBall.TRAIL.none);
		SetService();
		yield return new WaitForSeconds(2.5f);
		step = STEP.service;
        racketPlayer.gameObject.SetActive(false);
        ball.gameObject.SetActive(false);
        racketEnemy.gameObject.SetActive(false);
		
		scorePlayer ++;
	}
	
	IEnumerator PlayerMissedTheBall()
	{
		// During the 2 s wait, the outside step makes a pattern touch spawn a booster instead of
		// serving; the match then ends.
		step = STEP.outside;
		ball.SetTrail(PingPongBall.TRAIL.none);
		yield return new WaitForSeconds(2f);
		
		ActionIsOver();
    }
	
	/// <summary>
	/// The player's racket met the ball: in service it is the serve, in the player's turn a stroke;
	/// other steps ignore it. The point rule:
	/// - a stroke without the vertical finger move goes into the net: the enemy wins the point;
	/// - a serve or stroke with the finger faster than minFingerVertSpeedToHit2 cannot be returned:
	///   the enemy's shot fails (clipAnimShotFail) and the player wins the point;
	/// - otherwise the enemy hits the ball when it reaches targetEnemySide and sends it to
	///   targetPlayerSide; a ball the player has not hit back when it gets there is past the racket:
	///   missed, and the match is over.
	/// The faster the finger, the shorter each flight, from maxBallMvtTime down to minBallMvtTime.
	/// </summary>
	public void RacketPlayerHitBall(bool fingerVertMove, Vector2 fingerVelocity)
	{
		// Hits in other steps, such as while the ball flies toward the enemy, are ignored and not
		// counted.
		if(step != STEP.service && step != STEP.racketPlayer)
			return;
		// Counting first ends any pending EnemyReturnsTheBall, whose return leg stops as soon as
		// nExchanges differs from its copy.
		nExchanges++;
		if(step == STEP.service)
		{
			racketPlayer.Serve();
			RacketHasServed();
		}
		else
		{
			// The step is set before the net test, so further trigger hits are ignored while the
			// point is settled.
			step = STEP.racketEnemy;
			if(!fingerVertMove)
			{
				StartCoroutine(EnemyWinOnePoint());
				return;
			}
			racketPlayer.Shoot();
			StartCoroutine(InstantiateBallImpact());
		}
		PingPongVariables v = PingPongVariables.manager;
		// minFingerVertSpeedToHit2 must exceed minFingerVertSpeedToHit1. With Hit1 at 2, Hit2 at
		// 6, flight times from 1.2 s down to 0.4 s and a finger speed of 4, the ratio is 0.5 and
		// each flight lasts 0.8 s; speeds at or below Hit1 give the longest flight.
		float duration = Mathf.Lerp(v.maxBallMvtTime, v.minBallMvtTime, Mathf.Clamp01((fingerVelocity.y - v.minFingerVertSpeedToHit1) / (v.minFingerVertSpeedToHit2 - v.minFingerVertSpeedToHit1)));
		// The test is strictly greater, so a speed exactly at Hit2 gets the shortest flight but is
		// still returned.
		StartCoroutine(EnemyReturnsTheBall(fingerVelocity.y > v.minFingerVertSpeedToHit2, duration));
	}
	
	IEnumerator EnemyReturnsTheBall(bool fails, float duration)
	{
		// Holds the hit count that started this flight; it is compared later to see whether the
		// player has hit again.
		int exchange = nExchanges;
		if(fails)
		{
			// A failing return replays the fail clip once from its start instead of timing a shot.
			racketEnemy.animationPongiste[racketEnemy.clipAnimShotFail].wrapMode = WrapMode.Once;
			racketEnemy.animationPongiste[racketEnemy.clipAnimShotFail].speed = racketEnemy.clipAnimShotFailInitSpeed;
			racketEnemy.animationPongiste[racketEnemy.clipAnimShotFail].time = 0;
		}
		else
			racketEnemy.AnimateShoot(targetPlayerSide.position, duration);
		
		// First leg, from the hit point to targetEnemySide. t/duration stays below 1 and nothing
		// snaps the ball to the target, so the second leg starts wherever the last frame left it.
		Vector3 from = ball.transform.position;
		for(float t = 0; t < duration; t += Time.deltaTime)
		{
			ball.transform.position = Vector3.Lerp(from, targetEnemySide.position, t / duration);
			yield return null;
		}
		if(fails)
		{
			StartCoroutine(PlayerWinOnePoint());
			yield break;
		}
		
		// The player can hit back only from here on; a new hit raises nExchanges and cuts this leg
		// short.
		step = STEP.racketPlayer;
		from = ball.transform.position;
		for(float t = 0; t < duration && nExchanges == exchange; t += Time.deltaTime)
		{
			ball.transform.position = Vector3.Lerp(from, targetPlayerSide.position, t / duration);
			yield return null;
		}
		// The ball counts as missed only when no new hit came and no other code changed the step
		// during the leg.
		if(step == STEP.racketPlayer && nExchanges == exchange)
			StartCoroutine(PlayerMissedTheBall());
	}

    public void RacketHasServed()
    {
        // This acts only in the service step, so the step moves to racketEnemy once per serve.
        if (step == STEP.service)
        {
            step = STEP.racketEnemy;
            racketEnemy.SetService();
            ball.SetTrail(PingPongBall.TRAIL.low);
        }
    }
	
	IEnumerator InstantiateBallImpact()
	{
		GameObject goScale = transform.FindChild("fxScale").gameObject;

		// The rally effect cycles with the hit count: exchanges 0 and 3 show fxRally_01, and 1 and
		// 4 show fxRally_02. A negative count keeps its sign under % and reaches default.
		switch(nExchanges % 3)
		{
			case 0:
				transform.FindChild("fxRally/fxRally_01").gameObject.SetActive(true);
				break;
			case 1:
				transform.FindChild("fxRally/fxRally_02").gameObject.SetActive(true);
				break;
			case 2:
				transform.FindChild("fxRally/fxRally_03").gameObject.SetActive(true);
				break;
			default:
					transform.FindChild("fxRally/fxRally_02").gameObject.SetActive(true);
					break;
		}
		
		// Rescales on ten successive frames, then hides all three rally effects.
		for(int i = 0 ; i < 10 ; i++)
		{
			// A random base between 1/3.5 and 1/3 is multiplied by a factor that rises from 0.6 at
			// exchange 0 to 1 at exchange 20 and stays at 1 beyond; exchange 10 gives 0.8.
			float scale = Mathf.Clamp(Random.Range(1/3.5f, 1/3f), 1/3.5f, 1/3f) * Mathf.Lerp(0.6f, 1f, nExchanges/20.0f);
			goScale.transform.localScale = new Vector3(scale, scale, scale);
			yield return 0;
		}
		Utils.FastSetActive(transform.Find("fxRally/fxRally_01").gameObject, false);
		Utils.FastSetActive(transform.Find("fxRally/fxRally_02").gameObject, false);
		Utils.FastSetActive(transform.Find("fxRally/fxRally_03").gameObject, false);
	}
}
