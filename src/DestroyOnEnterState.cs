/*
 * Destroys the animated GameObject as soon as its Animator enters this state.
 */
using UnityEngine;
public class DestroyOnEnterState : StateMachineBehaviour 
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Destroy(animator.gameObject);
    }
}
