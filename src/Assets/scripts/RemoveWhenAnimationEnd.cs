/*
 * Destroys the animator's parent object when the animator leaves this state.
 */
using UnityEngine;

public class RemoveWhenAnimationEnd : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Destroy(animator.transform.parent.gameObject);
    }
}
