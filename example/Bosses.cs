// The host's part: the bosses of the levels, built in code in place of Unity's prefab files.
using UnityEngine;

public static class Bosses
{
	// the boss prefab of level n (BossN where that class exists; Boss11 on levels 2 and 3)
	public static Transform Boss(int level)
	{
		return null;
	}
}
