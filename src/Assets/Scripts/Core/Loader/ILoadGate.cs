/*
 * Loading gate exposing whether loading may go on and a signal for when it may.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Core.Loader
{
    public interface ILoadGate
    {
        bool ContinueLoading { get; }
        Signal ContinueLoadingSignal { get; }
    }
}
