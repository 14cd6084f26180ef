/*
 * Receives the bar's collision callback; its body is empty, so a hit has no effect here.
 */
using UnityEngine;

public class PoleVaultBar : MonoBehaviour
{
	void OnCollisionEnter(Collision col)
	{
	}
}
