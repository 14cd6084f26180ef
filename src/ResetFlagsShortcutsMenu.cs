/*
 * Declares only a static manager field of its own type.
 */
using UnityEngine;

public class ResetFlagsShortcutsMenu : MonoBehaviour
{
	public static ResetFlagsShortcutsMenu manager;
}
