// Stand-in for NGUI (the UI kit the menus were made with), written for this project from what its scripts
// call: labels, sprites, textures, atlases and the few helpers. Nothing is drawn. Not NGUI's own code.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public float fillAmount = 1f;

	// the game's own addition to the sprite: change its picture and its size in pixels
	public void ChangeSprite(string name, Vector3 size)
	{
		spriteName = name;
		transform.localScale = size;
	}
}

public class UITexture : MonoBehaviour { }

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name;
		public Rect inner;
	}

	public Sprite[] spriteList = new Sprite[0];

	public Sprite GetSprite(string name)
	{
		foreach (Sprite s in spriteList)
			if (s.name == name)
				return s;
		return null;
	}
}

public static class NGUIMath
{
	// a rect in texture coordinates (0..1) turned into pixels
	public static Rect ConvertToPixels(Rect rect, int width, int height, bool round)
	{
		Rect r = new Rect(rect.x * width, rect.y * height, rect.width * width, rect.height * height);
		if (round)
			r = new Rect(Mathf.Round(r.x), Mathf.Round(r.y), Mathf.Round(r.width), Mathf.Round(r.height));
		return r;
	}
}

public static class NGUITools
{
	static AudioSource source;

	// plays the clip on the UI's one sound source; nothing is heard here
	public static AudioSource PlaySound(AudioClip clip, float volume) { return PlaySound(clip, volume, 1f); }
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (source == null)
		{
			GameObject go = new GameObject("NGUI Sound");
			Object.DontDestroyOnLoad(go);
			source = go.AddComponent<AudioSource>();
		}
		source.clip = clip;
		source.Play();
		return source;
	}
	public static AudioSource soundSource { get { return source; } }
}
