/*
 * Base component that also runs in edit mode: Update forwards to an overridable Update2, and the
 * time values can be overridden.
 */
using UnityEngine;

[ExecuteInEditMode] 
public class UpdateInEditor : MonoBehaviour
{
    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    void Update()
    {
        Update2();
    }

    protected virtual void Update2()
    {
    }

    protected virtual float GetTime()
    {
        return Time.time;
    }

    protected virtual float GetDeltaTime()
    {
        return Time.deltaTime;
    }
}
