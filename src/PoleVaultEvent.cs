/*
 * Pole-vault event holding its manager, its bar manager and an nPix count.
 */
using UnityEngine;

public class PoleVaultEvent : AthleticEvent
{
	public PoleVaultManager poleVaultManager;
	public PoleVaultBarManager barManager;
	int nPix;
}
