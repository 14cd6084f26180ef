/*
 * Relays ButtonHasBeenHit to objectToSendMessageTo as messageToSend, passing parameter along.
 */
using UnityEngine;

public class ProxyButton : MonoBehaviour
{
	public string messageToSend;
	public Transform objectToSendMessageTo;
	public object parameter;
	
	void ButtonHasBeenHit()
	{
		objectToSendMessageTo.SendMessage(messageToSend, parameter);
	}
}
