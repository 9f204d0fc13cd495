/*
 * Serializable pairing of a prop type, Gold by default, with a count.
 */
using System;

[Serializable]
public class PropProperty
{
	public PropType propType = PropType.Gold;

	public int count;
}
