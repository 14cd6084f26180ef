using UnityEngine;

/// <summary>
/// Table tennis event: connects the shared athletic event flow to the manager and both rackets.
/// </summary>
public class PingPongEvent : AthleticEvent
{
    public PingPongRacket racketPlayer;
    public PingPongRacketEnemy racketEnemy;
    public PingPongManager pingPongManager;

	// Use this for initialization
	internal override void InitEvent(bool startChrono)
	{
		// Base init runs first, then the manager, whose Init places both rackets before their own
		// Init.
		base.InitEvent(startChrono);
		
		pingPongManager.Init();
		
		racketPlayer.Init();
		
		racketEnemy.Init();
		
		pingPongManager.step = PingPongManager.STEP.service;
	}
	
	// Update is called once per frame
	public override void Update()
	{
		base.Update();
	}
	
	public override void MediaManagerIsReady()
	{
		InitEvent(true);
	}
	
	internal override void ActionIsOver()
	{
		// Once the event is over, further end signals are ignored so the ending runs only once.
		if(step != STEP.over)
		{
			// The match's performance is the points the player has won.
			result.performance = pingPongManager.scorePlayer;
			base.ActionIsOver();
		}
	}
	
	internal override void TimeIsOut()
	{
		// case where the player has reached the end of the game before the chrono was over
		if(step != STEP.over)
			base.TimeIsOut();
	}

    internal override void InstantiateBooster()
    {
        // No booster is granted during the tutorial or after the end.
        if (step != STEP.over && step != STEP.tutorial)
        {
            base.InstantiateBooster();
            racketPlayer.InstantiateBooster();
        }
    }

}
