/*
 * Suspension2D with a type tag that BikeParts reads to tell the forward suspension from the back
 * one.
 */
using UnityEngine;

public class Suspension : Suspension2D {
	public SuspensionType type;
}
