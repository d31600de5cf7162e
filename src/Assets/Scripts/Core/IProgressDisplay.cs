/*
 * Something that shows a progress value which callers can both read and set.
 */
using UnityEngine;

namespace Assets.Scripts.Core
{
    public interface IProgressDisplay
    {
        float Progress { get; set; }
    }
}
