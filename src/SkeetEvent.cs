using UnityEngine;

public class SkeetEvent : AthleticEvent {
	/// <summary>
	/// Shooters stay disabled until the countdown releases them.
	/// </summary>
	internal override void InitEvent (bool startChrono) {
		base.InitEvent(startChrono);
		
		// lock every skeet shooter
		foreach(GameObject skeetShooterGO in skeetShooterList) {
			SkeetShooter skeetShooter = skeetShooterGO.GetComponent(typeof(SkeetShooter)) as SkeetShooter;
			skeetShooter.enabled = false;
		}
	}
	
	
	public override void MediaManagerIsReady () {
	    StartCoroutine(StartCountdown());
	}
}
