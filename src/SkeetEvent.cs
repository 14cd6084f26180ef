using UnityEngine;
using System.Collections;

public class SkeetEvent : AthleticEvent {
	public GameObject[] skeetShooterList;
	
	/// <summary>
	/// Shooters stay disabled until the countdown releases them.
	/// </summary>
	internal override void InitEvent (bool startChrono) {
		base.InitEvent(startChrono);
		
		// lock every skeet shooter
		foreach(GameObject skeetShooterGO in skeetShooterList) {
			(skeetShooterGO.GetComponent(typeof(SkeetShooter)) as SkeetShooter).enabled = false;
		}
	}
	
	
	public override void MediaManagerIsReady () {
		InitEvent(false);
	    StartCoroutine(StartCountdown());
	}
	
	/// <summary>
	/// Counts down 3, 2, 1, then starts the event and its limited time, releases the shooters and
	/// starts throwing skeets.
	/// </summary>
	IEnumerator StartCountdown () {
		for(int i = 3; i > 0; i--) {
			print("countdown " + i);
			yield return new WaitForSeconds(1.0f);
		}
		ThrowGO(0, true);
		foreach(GameObject skeetShooterGO in skeetShooterList) {
			(skeetShooterGO.GetComponent(typeof(SkeetShooter)) as SkeetShooter).enabled = true;
		}
		SkeetThrower.manager.InvokeRepeating("ThrowSkeet", 0, SkeetThrower.manager.timeBetweenTwoSkeets);
	}
	
	/// <summary>
	/// At the end of the limited time the skeets hit are the performance.
	/// </summary>
	internal override void SomeActionToPerformWhenTimeOut () {
		// stop throwing and lock every skeet shooter
		SkeetThrower.manager.CancelInvoke("ThrowSkeet");
		foreach(GameObject skeetShooterGO in skeetShooterList) {
			(skeetShooterGO.GetComponent(typeof(SkeetShooter)) as SkeetShooter).enabled = false;
		}
		result.Set(result.performance, result.performance >= objective);
		result.recordBeaten = result.performance > persoRecord;
	}
}
