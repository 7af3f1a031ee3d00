// Stand-in for UnityEngine.StateMachineBehaviour (Unity engine, not available here): a script on an Animator state;
// the Animator calls OnStateExit when it leaves that state.
namespace UnityEngine
{
	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}
}
