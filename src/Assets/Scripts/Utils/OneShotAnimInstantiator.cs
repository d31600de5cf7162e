/*
 * Spawns a prefab under a parent object, lets its animation play once, then destroys or
 * deactivates it after the clip's length in unscaled time.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class OneShotAnimInstantiator : MonoBehaviour
    {
        public GameObject Prefab;
        public GameObject ParentObject;

        public bool SetNewScale;
        public Vector3 NewScale;

        public bool DestroyAfterAnim;

        private GameObject _anim;

        public void CreateOneShotAnim()
        {
            // With no prefab or no parent nothing is spawned, and _anim keeps its previous value.
            if (Prefab != null && ParentObject != null)
            {
                _anim = GameObject.Instantiate(Prefab, ParentObject.transform.position,
                    Quaternion.identity, ParentObject.transform);

                if (SetNewScale)
                {
                    _anim.transform.localScale = NewScale;
                }

                var cone = _anim.GetComponentInChildren<Animator>();
                // The length comes from the first child Animator's current state on layer 0, read
                // on the spawn frame; WaitForSecondsRealtime keeps the wait independent of
                // Time.timeScale.
                StartCoroutine(LateSetActive(cone.GetCurrentAnimatorStateInfo(0).length));
            }
        }

        public float GetAnimationLength()
        {
            var cone = _anim.GetComponentInChildren<Animator>();
            return cone.GetCurrentAnimatorStateInfo(0).length;
        }

        IEnumerator LateSetActive(float len)
        {
            var anim = _anim;
            yield return new WaitForSecondsRealtime(len);
            
            if (DestroyAfterAnim)
            {
                GameObject.Destroy(anim);
            }
            else
            {
                anim.SetActive(false);
            }
        }
    }
}
