/*
 * Event that runs only the base initialisation, with the chrono on, once media are ready.
 */
using UnityEngine;

public class GroundGymEvent : AthleticEvent {
	internal override void InitEvent(bool startChrono) {
		base.InitEvent(startChrono);
	}
	
	public override void MediaManagerIsReady() {
		InitEvent(true);
	}
}
