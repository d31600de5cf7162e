/*
 * Shows a damage amount as negative text and activates the object, which replays the pop-up
 * animation and signals (this, true); disabling signals (this, false), so listeners can tell which
 * instances are free for reuse.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

public class DamageDisplay : MonoBehaviour
{
    public Text DamageValueText;
    public Animator Animator;
    private readonly Signal<DamageDisplay, bool> _signalOnActiveChanged = new Signal<DamageDisplay, bool>();
    private readonly int _animatorHashRestart = Animator.StringToHash("Restart");

    public Signal<DamageDisplay, bool> SignalOnActiveChanged
    {
        get { return _signalOnActiveChanged; }
    }

    private void OnEnable()
    {
        Animator.SetTrigger(_animatorHashRestart);
        SignalOnActiveChanged.Dispatch(this, true);
    }

    private void OnDisable()
    {
        SignalOnActiveChanged.Dispatch(this, false);
    }

    public void ShowWithValue(int value)
    {
        // A value of 25 displays as "-25".
        DamageValueText.text = "-" + value;
        // If the object is already active, OnEnable does not run, so only the text changes: no
        // animation restart and no signal.
        gameObject.SetActive(true);
    }
}
