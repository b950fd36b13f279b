// Stand-in for UnityEngine.YieldInstruction (Unity engine): what a coroutine may wait on.
namespace UnityEngine
{
	public class YieldInstruction
	{
		// True once a coroutine waiting on this may go on.
		internal virtual bool Finished
		{
			get { return true; }
		}
	}
}
