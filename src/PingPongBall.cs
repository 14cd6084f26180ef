/*
 * Sets the ball's trail look, places it for a serve, glides it to its play position, and moves it
 * in steps where no coroutine drives it. Speed and step come from the PingPongManager singleton,
 * which must exist before Update runs.
 */
using UnityEngine;
using System.Collections;

public class PingPongBall : MonoBehaviour
{
    public enum TRAIL { none, low, high};

    public float offsetYWaitingForService;
	
	public TrailRenderer trail;
	public Material trailMaterialLow;
	public Material trailMaterialHigh;
	
	/// <summary>
	/// A value of none hides the trail; low and high both enable it and differ only by material.
	/// </summary>
	public void SetTrail(TRAIL type)
	{
		if(type == TRAIL.none)
			trail.enabled = false;
		else 
		{
			trail.enabled = true;
			if(type == TRAIL.low)
				trail.material = trailMaterialLow;
			else if(type == TRAIL.high)
				trail.material = trailMaterialHigh;
		}
	}
	
	public void PositionService()
	{
        // The serve spot takes offsetYWaitingForService as its local z.
        transform.localPosition = new Vector3(0f, 0.022f, offsetYWaitingForService);
	}

    public void JoinServicePosition (float duration)
    {
        StartCoroutine(DoJoinServicePosition(duration));
    }
	
    /// <summary>
    /// Each frame lerps from the current position rather than the start, so the motion eases out;
    /// the final assignment snaps to dest even when duration is zero.
    /// </summary>
    IEnumerator DoJoinServicePosition(float duration)
    {
        Vector3 dest = new Vector3(0f, 0.022f, 0f);
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, dest, t / duration);
            yield return null;
        }
        transform.localPosition = dest;   
    }

    // Update is called once per frame
    void Update()
    {
        // The racket, starter and end steps do nothing here, since the manager's coroutines move
        // the ball during the racket steps; in service and outside the ball drifts along its local
        // down axis at speedBallService units per second.
        if (PingPongManager.manager.step == PingPongManager.STEP.racketPlayer ||
            PingPongManager.manager.step == PingPongManager.STEP.racketEnemy)
        {
            return;
        }
        else if (PingPongManager.manager.step == PingPongManager.STEP.starter ||
            PingPongManager.manager.step == PingPongManager.STEP.end)
        {
            return;
        }
        else if (PingPongManager.manager.step == PingPongManager.STEP.service)
        {
            PingPongManager.manager.ball.transform.position += (-PingPongManager.manager.ball.transform.up)*PingPongManager.manager.speedBallService*Time.deltaTime;
        }
        else
            PingPongManager.manager.ball.transform.position += (-PingPongManager.manager.ball.transform.up) * PingPongManager.manager.speedBallService * Time.deltaTime;
    }
}
