// Stand-in for UnityEngine.AudioSource (Unity engine): plays nothing, records what it was asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		// Every clip played by any source, in order, for tests.
		public static readonly List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			AudioSource.played.Add(clip);
		}
	}
}
