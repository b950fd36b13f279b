// Stand-in for UnityEngine.Behaviour (Unity engine): a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		private bool enabledState = true;

		public bool enabled
		{
			get { return this.enabledState; }
			set
			{
				if (this.enabledState == value)
				{
					return;
				}
				MonoBehaviour behaviour = this as MonoBehaviour;
				if (behaviour != null && !value)
				{
					behaviour.Sleep(false);
				}
				this.enabledState = value;
				if (behaviour != null && value && this.gameObject != null && this.gameObject.activeInHierarchy)
				{
					behaviour.Wake();
				}
			}
		}
	}
}
