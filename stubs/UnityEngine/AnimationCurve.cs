// Stand-in for UnityEngine.AnimationCurve (Unity engine): keys joined by Hermite segments, as Unity evaluates them.
namespace UnityEngine
{
	public sealed class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		// Before the first key and after the last the curve holds the end value.
		public float Evaluate(float time)
		{
			if (this.keys.Length == 0)
			{
				return 0f;
			}
			if (time <= this.keys[0].time)
			{
				return this.keys[0].value;
			}
			for (int i = 1; i < this.keys.Length; i++)
			{
				Keyframe a = this.keys[i - 1];
				Keyframe b = this.keys[i];
				if (time <= b.time)
				{
					float dt = b.time - a.time;
					float s = (time - a.time) / dt;
					float s2 = s * s;
					float s3 = s2 * s;
					return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
				}
			}
			return this.keys[this.keys.Length - 1].value;
		}
	}
}
