/*
 * Holds one static level name, readable from any scene; it has no logic of its own.
 */
using UnityEngine;
public class Globe {
	
	public static string loadName;
}
