/*
 * Serializable settings for loading one scene: SetActiveOnLoad defaults to true,
 * LoadPercentageWeight to 1, and every other flag to false.
 */
using System;

namespace Assets.Scripts.Core.Loader
{
    [Serializable]
    public class SceneSetup
    {
        public string SceneName;
        public bool UnloadAfterActivation;
        public bool WaitForUnloadToComplete;
        public bool WaitForPlayfabInitialization;
        public bool Disabled;
        public bool SetActiveOnLoad = true;
        public float LoadPercentageWeight = 1f;
    }
}
