/*
 * Receives animation events: near the end of the start clip it sets the player to run, enables the
 * shoes collider and switches to the idle clip.
 */
using UnityEngine;

public class FootballPlayerEventRelay : MonoBehaviour {
	private void StartAnimAlmostEnded(AnimationEvent ae) {
		FootballPlayer.manager.step = FootballPlayer.STEP.run;
		FootballPlayer.manager.shoesCollider.enabled = true;
		FootballPlayer.manager.animationPlayer.Stop();
		
		FootballPlayer.manager.animationPlayer.Play(FootballPlayer.manager.clipAnimIdle);
	}
}
