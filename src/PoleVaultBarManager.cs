/*
 * Gathers the bar, its virtual copy, the supports, the pillars and the success collider, along
 * with a static manager field.
 */
using UnityEngine;

public class PoleVaultBarManager : MonoBehaviour
{
	public static PoleVaultBarManager manager;
	public Transform bar;
	public Transform virtualBar;
	public Transform barSupports;
	public Transform pillars;
	public Transform colliderSuccess;
}
