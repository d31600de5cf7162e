using System.Collections;
using System.Reflection;
using Assets.Scripts.Data;
using Xunit;
using Xunit.Sdk;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: GameTests.FreshSavedData]

namespace GameTests
{
    // Each test reads the saved data from its own data folder: the storages GlobalData opened for an earlier test are dropped.
    [System.AttributeUsage(System.AttributeTargets.Assembly | System.AttributeTargets.Class)]
    internal class FreshSavedDataAttribute : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest)
        {
            ((IDictionary)typeof(GlobalData).GetField("_storages", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }
    }
}
