/*
 * Turns the ball mesh entering this trigger into a player hit on PingPongManager.
 */
using UnityEngine;

public class PingPongRacketEventRelay : MonoBehaviour
{
    public PingPongRacket racketToRelay;

    void OnTriggerEnter(Collider col)
    {
        if (col.name == "ball_mesh")
        {
            // The vertical-move flag compares the signed vertical speed with
            // minFingerVertSpeedToHit1, while the vector carries both speeds as absolute values,
            // with vertical in y.
            PingPongManager.manager.RacketPlayerHitBall(
                (LeapManagerPingPong.manager.fingerSpeedVertical > PingPongVariables.manager.minFingerVertSpeedToHit1),
                new Vector2(Mathf.Abs(LeapManagerPingPong.manager.fingerSpeedHorizontal), Mathf.Abs(LeapManagerPingPong.manager.fingerSpeedVertical)));
        }
    }
}
