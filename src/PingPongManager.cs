using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton that owns the rally state machine, the score and the point-marker and rally effects.
/// </summary>
public class PingPongManager : MonoBehaviour
{
    float boosterCoef1;
    bool boosterCoef1SetupOK;
    float boosterCoef2;
    bool boosterCoef2SetupOK;

	public static PingPongManager manager;

	/// <summary>
	/// starter before play, service while waiting for the serve, outside after a missed ball,
	/// racket steps while a side is returning, end when finished.
	/// </summary>
	public enum STEP {starter, service, outside, racketPlayer, racketEnemy, end};
	[HideInInspector] public STEP step;
	
	[HideInInspector] public int nEnemyPositions;

	public float speedBallService;
	
	public Transform targetEnemySide;
	public Transform targetPlayerSide;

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

        // Ball and player racket stay hidden until SetService shows them; the booster sprite is
        // shown with all three fill levels off.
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
		// The player is mirrored through the origin from the enemy, so both stand diagonally
		// opposite.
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
		
		// Scores reset here, so each Init starts a fresh match.
		SetScore();

        racketPlayer.boxCollider.enabled = true;

        // Runs after the rackets are set up and fills the tunable values from the VARIABLES text.
        PingPongVariables.manager.Init();
	}
	
	void ActionIsOver()
	{
		step = PingPongManager.STEP.end;
	}
	
	void SetService()
	{
		// -1 marks that no exchange has happened yet.
		nExchanges = -1;
		nEnemyPositions = 0;
		ball.gameObject.SetActive(true);
		racketPlayer.gameObject.SetActive(true);

        racketPlayer.SetService();
		racketEnemy.SetService();
	}

	/// <summary>
	/// Markers point_04 to point_01 track the enemy's lead: once the enemy is more than one point
	/// ahead a marker is removed from the top, otherwise one is added; after four all are on and
	/// nothing changes.
	/// </summary>
	IEnumerator EnemyWinOnePoint()
	{
        GameObject point_01 = PingPongManager.manager.transform.Find("Overprint/point_01").gameObject;
        GameObject point_02 = PingPongManager.manager.transform.Find("Overprint/point_02").gameObject;
        GameObject point_03 = PingPongManager.manager.transform.Find("Overprint/point_03").gameObject;
        GameObject point_04 = PingPongManager.manager.transform.Find("Overprint/point_04").gameObject;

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
		// The 2.5 s pause shows the marker before the rackets and ball hide; the score rises only
		// after that pause, so the check above used the old score.
		yield return new WaitForSeconds(2.5f);
        step = STEP.service;
        racketPlayer.gameObject.SetActive(false);
        ball.gameObject.SetActive(false);
        racketEnemy.gameObject.SetActive(false);


		scoreEnemy ++;
	}
	
	/// <summary>
	/// Same rule as EnemyWinOnePoint, mirrored on point_08 to point_05 for the player's lead.
	/// </summary>
	IEnumerator PlayerWinOnePoint()
	{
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
		// Set at once so a touch during the 2 s pause spawns a booster instead of serving.
		step = STEP.outside;
		ball.SetTrail(PingPongBall.TRAIL.none);
		yield return new WaitForSeconds(2f);
		
		ActionIsOver();
    }
	
	public void RacketPlayerHitBall(bool fingerVertMove, Vector2 fingerVelocity)
	{
	}

    public void RacketHasServed()
    {
        // Only the first serve counts; later calls in other steps do nothing.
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

		// Cycles the three rally effects with each exchange; a negative nExchanges, such as the -1
		// set at service, gives a negative remainder and falls to default.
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
		
		for(int i = 0 ; i < 10 ; i++)
		{
			// The clamp keeps the roll in 1/3.5 to 1/3, and the lerp grows it from 60% to full
			// size over 20 exchanges, e.g. exchange 10 gives 0.8 times the roll.
			float coef35 = Mathf.Clamp(Random.Range(1/3.5f, 1/3f), 1/3.5f, 1/3f) * Mathf.Lerp(0.6f, 1f, nExchanges/20.0f);
			Vector3 newScale = new Vector3(coef35, coef35, coef35);
			goScale.transform.localScale = newScale;
			// Ten frames of random jitter, then all rally effects are turned off.
			yield return 0;
		}
		Utils.FastSetActive(transform.Find("fxRally/fxRally_01").gameObject, false);
		Utils.FastSetActive(transform.Find("fxRally/fxRally_02").gameObject, false);
		Utils.FastSetActive(transform.Find("fxRally/fxRally_03").gameObject, false);
	}
}
