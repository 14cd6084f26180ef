/*
 * Passes ServiceFinished and ShotFinished, when they are invoked on this object, to the player's
 * racket by SendMessage.
 */
using UnityEngine;

public class PingPongPongisteEventRelay : MonoBehaviour
{
    public PingPongRacket racketPlayer;

    void ServiceFinished()
    {
        racketPlayer.SendMessage("ServiceFinished");
    }

    void ShotFinished()
    {
        racketPlayer.SendMessage("ShotFinished");
    }
}
