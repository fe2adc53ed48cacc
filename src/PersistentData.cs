/*
 * Static holders for the logged-in user and for activities keyed by term_id, filled by APIManager
 * and readable from any code.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "PersistentData", menuName = "ScriptableObjects/API/PersistentData")]
public class PersistentData: ScriptableObject
{
	static public Dictionary<int, Activity> activities = new Dictionary<int, Activity>();

	static public User userData;
}
