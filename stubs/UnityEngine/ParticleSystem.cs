// Stand-in for UnityEngine.ParticleSystem (Unity engine): draws nothing, counts the particles emitted.
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		// How many particles Emit was asked for on this system (not copied by Instantiate).
		[NonSerialized]
		public int emitted;

		public void Emit(int count)
		{
			this.emitted += count;
		}
	}
}
