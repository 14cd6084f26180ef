/*
 * Empty marker component; PoleVaultSuccessCollider checks for it to recognize the jumper.
 */
using UnityEngine;

public class PoleVaultDetectJumperCollision : MonoBehaviour
{
}
