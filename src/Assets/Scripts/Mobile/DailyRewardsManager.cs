using UnityEngine;

namespace Assets.Scripts.Mobile
{
    public class DailyRewardsManager : MonoBehaviour
    {
    }
}
