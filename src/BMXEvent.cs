using UnityEngine;

public class BMXEvent : AthleticEvent {
	
	public BMXRider rider;
	public BMXEnvironmentManager environment;
	public BMXDinosaureManager dinosaureManager;
	public ObjectRecyclerManagement objectsRecyclerManager;
	float bonus;
	
	/// <summary>
	/// Each call adds 0.1 up to 0.3, the third plateau. Float addition makes that only approximately
	/// 0.3.
	/// </summary>
	internal void IncreaseBonus()
	{
		bonus=Mathf.Min(bonus+0.1f, 0.3f); // 10% premier plateau, 20% 2e plateau, 30%
		// This needs EventRunManager.manager.bonusGO to carry an ExplosionObjects.
		EventRunManager.manager.bonusGO.GetComponent<ExplosionObjects>().Explode();
	}
	
	internal override void InitEvent(bool startChrono)
	{
		base.InitEvent(startChrono);
		// The bonus is cleared after the base setup runs.
		bonus=0;
		objectsRecyclerManager.Init();
		environment.Init();
		dinosaureManager.Init();
	}
	
	public override void MediaManagerIsReady()
	{
		InitEvent(true);
	}
	
	internal override void InstantiateBooster()
	{
		
	}
	
	internal override void ActionIsOver()
	{
		if (isStopped) return; // the run ends once; a later pass of the finish changes nothing
		// The run's time, less the bonus, is the performance.
		result.performance = clock.time*(1-bonus);
		PlayerHasFinishedEvent(true);
	}

	public override void Update () 
	{
		if (!isStopped && beginEvent) {
			clock.IncTime(Time.deltaTime);
		}
	}
}
