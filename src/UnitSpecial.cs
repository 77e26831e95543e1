/*
 * A Unitbase subclass that adds no behaviour of its own and inherits all its logic.
 */
using UnityEngine;

public class UnitSpecial : Unitbase {
	public UnitSpecial(){}
}
