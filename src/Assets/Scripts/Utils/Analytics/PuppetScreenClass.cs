/*
 * Screen classes that LogNewScreen reports to Firebase, by their enum name.
 */
namespace Assets.Scripts.Utils.Analytics
{
    public enum PuppetScreenClass
    {
        Menu
    }
}
