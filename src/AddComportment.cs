using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Extra behaviours carried by a camera, which a scene may switch off (see PatternManager).
/// </summary>
public class AddComportment : MonoBehaviour
{
	public List<Behaviour> listComportments = new List<Behaviour>();
}
