// Stand-in for Unity's audio and legacy particles: nothing is heard or drawn, each Play, Stop and
// Emit prints a line instead. Not Unity's code.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public sealed class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		float started;

		/// <summary>Until Stop(), or until the clip's length has passed when not looping.</summary>
		public bool isPlaying => playing && (loop || Time.fixedTime - started < clip.length);

		public void Play()
		{
			playing = true;
			started = Time.fixedTime;
			Engine.Print("sound " + clip.name + (loop ? " loop" : ""));
		}

		public void Stop()
		{
			playing = false;
			Engine.Print("stop " + clip.name);
		}
	}

	public sealed class ParticleEmitter : MonoBehaviour
	{
		/// <summary>Emits by itself when it starts.</summary>
		public bool emit;
		/// <summary>Destroys its object once the emitted particles' life (energy, in seconds) has passed.</summary>
		public bool autodestruct;
		public float energy = 1;
		float emitted = -1;

		public void Emit()
		{
			emitted = Time.fixedTime;
			Engine.Print("emit " + gameObject.name);
		}

		void Start()
		{
			if (emit) Emit();
		}

		void Update()
		{
			if (autodestruct && emitted >= 0 && Time.fixedTime - emitted >= energy) Destroy(gameObject);
		}
	}
}
