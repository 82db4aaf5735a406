// The host's part: what each level holds to fight (filled in by the levels' builders).
using UnityEngine;

public static class Enemies
{
	public static void Build(int level, Transform control)
	{
	}
}
