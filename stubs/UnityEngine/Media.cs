// Stand-in for the Unity engine (UnityEngine), written for this project from what its scripts call:
// animation clips, particle emitters, audio, renderers, materials and meshes. Nothing is drawn or heard:
// each keeps the state and the timing that the scripts read. Nothing here is Unity's own code.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1f;
		internal string name, endMessage;
		internal float length, time;
		internal bool loop, playing;
	}

	public class Animation : Behaviour
	{
		internal List<AnimationState> states = new List<AnimationState>();
		public bool playAutomatically;

		internal override void OnEnabled()
		{
			if (playAutomatically && states.Count > 0)
				Play(states[0].name);
		}

		// the host's part: a named clip with its length, wrap-around and the function sent at its end
		public void AddClip(string name, float length, bool loop, string endMessage)
		{
			states.Add(new AnimationState { name = name, length = length, loop = loop, endMessage = endMessage });
		}

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public bool isPlaying { get { return states.Exists(s => s.playing); } }
		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null)
			{
				Debug.Log("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			Stop();
			s.time = 0;
			s.playing = true;
			return true;
		}
		/// <summary>
		/// Unity's CrossFade blends the named clip in over a fade time (0.3 seconds by default)
		/// while the other clips fade out. Here it is an immediate Play, which stops every clip at
		/// once and restarts this one from zero.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void Stop()
		{
			foreach (AnimationState s in states)
				s.playing = false;
		}
		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
				s.playing = false;
		}

		internal override void Tick(float deltaTime)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.playing)
					continue;
				s.time += deltaTime * s.speed;
				if (!s.loop && s.time >= s.length)
				{
					s.playing = false;
					if (!string.IsNullOrEmpty(s.endMessage))
						gameObject.SendMessage(s.endMessage, null, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		internal override void CopyFrom(Component src)
		{
			playAutomatically = ((Animation)src).playAutomatically;
			foreach (AnimationState s in ((Animation)src).states)
				AddClip(s.name, s.length, s.loop, s.endMessage);
		}
	}

	public struct Particle
	{
		public Vector3 position;
		public Vector3 velocity;
		public float energy;
	}

	// emits at its position while emit is on (or once when enabled, for oneShot); each particle moves along the
	// emitter's rotated localVelocity for maxEnergy seconds
	public class ParticleEmitter : Behaviour
	{
		public bool emit = true;
		public bool oneShot;
		public float maxEnergy = 1f;
		public float maxEmission = 10f;
		public Vector3 localVelocity;
		public bool useWorldSpace = true;
		List<Particle> live = new List<Particle>();
		float due;

		public Particle[] particles
		{
			get { return live.ToArray(); }
			set { live = new List<Particle>(value).FindAll(p => p.energy > 0); }
		}

		internal override void OnDisabled() { live.Clear(); }

		internal override void OnEnabled()
		{
			if (oneShot && emit)
				for (int i = 0; i < (int)maxEmission; i++)
					Spawn();
		}

		void Spawn()
		{
			Particle p = new Particle { energy = maxEnergy };
			p.position = useWorldSpace ? transform.position : Vector3.zero;
			p.velocity = useWorldSpace ? transform.rotation * localVelocity : localVelocity;
			live.Add(p);
		}

		internal override void Tick(float deltaTime)
		{
			if (emit && !oneShot)
			{
				due += maxEmission * deltaTime;
				for (; due >= 1f; due -= 1f)
					Spawn();
			}
			for (int i = live.Count - 1; i >= 0; i--)
			{
				Particle p = live[i];
				p.position += p.velocity * deltaTime;
				p.energy -= deltaTime;
				if (p.energy <= 0)
					live.RemoveAt(i);
				else
					live[i] = p;
			}
		}

		internal override void CopyFrom(Component src)
		{
			ParticleEmitter e = (ParticleEmitter)src;
			emit = e.emit;
			oneShot = e.oneShot;
			maxEnergy = e.maxEnergy;
			maxEmission = e.maxEmission;
			localVelocity = e.localVelocity;
			useWorldSpace = e.useWorldSpace;
		}
	}

	public class AudioClip : Object
	{
		public float length;
		// the host's part: a clip is a name and a length; no sound is made
		public AudioClip(string name, float length)
		{
			objName = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		float started;

		public bool isPlaying
		{
			get { return playing && (loop || clip == null || Time.realtimeSinceStartup - started < clip.length); }
		}
		public void Play()
		{
			playing = true;
			started = Time.realtimeSinceStartup;
		}
		public void Stop() { playing = false; }

		internal override void CopyFrom(Component src)
		{
			clip = ((AudioSource)src).clip;
			loop = ((AudioSource)src).loop;
		}
	}

	public class Texture : Object
	{
		public int width, height;
		public Texture(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public Texture mainTexture;

		public Material(string name) { objName = name; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName)
		{
			float v;
			return floats.TryGetValue(propertyName, out v) ? v : 0f;
		}
	}

	public class Renderer : Behaviour
	{
		public Material sharedMaterial;
		/// <summary>
		/// In Unity, reading material gives the renderer its own copy of the shared material. Here
		/// it returns the shared one itself, so a SetFloat through it changes every renderer that
		/// shares that material.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }

		internal override void CopyFrom(Component src) { sharedMaterial = ((Renderer)src).sharedMaterial; }
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public Vector3[] normals;
		public int[] triangles;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}
}
