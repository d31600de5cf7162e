/*
 * Shows "+N" for the given count and keeps the callback; AfterSkullAdded runs the latest callback,
 * doing nothing if none is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkullAddedAnimation : MonoBehaviour
{
    public Text AddedSkull;

    public delegate void SkullAdded();
    SkullAdded returnAfterAnimation;

    public void AddSkull(int addedSkull, SkullAdded skullAddedCallbakc)
    {
        gameObject.SetActive(true);
        AddedSkull.text = "+" + addedSkull.ToString();
        returnAfterAnimation = skullAddedCallbakc;
    }

    public void AfterSkullAdded()
    {
        if (returnAfterAnimation != null) returnAfterAnimation();
    }
}
