// Stand-in for part of StrangeIoC (MediationEvent), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.extensions.mediation.api
{
	public enum MediationEvent
	{
		/// <summary>The view came alive: its mediators are made.</summary>
		AWAKE,
		/// <summary>The view is destroyed: its mediators go.</summary>
		DESTROYED,
	}
}
