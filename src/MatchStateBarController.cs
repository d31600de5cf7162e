/*
 * Each frame, fills the left bar with the match manager's team health ratio and turns on the
 * blinking warning for any side at or below BlinkingThreshold. The right side's share is taken as
 * 1 minus the ratio.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.SoccerMatchManager;

public class MatchStateBarController : MonoBehaviour
{
    [SerializeField]
    private MatchManager _matchManager;

    [SerializeField] 
    private Image _leftPlayerBarImage;

    [SerializeField] 
    private GameObject _leftPlayerBlinking;

    [SerializeField] 
    private GameObject _rightPlayerBlinking;

    /// <summary>
    /// For example, with a threshold of 0.125, a ratio of 0.1 makes the left side blink and a ratio
    /// of 0.9 makes the right side blink.
    /// </summary>
    public float BlinkingThreshold = 0.125f;

    private void Update()
    {
        var healthRatio = _matchManager.GetTeamHealthRatio;
        
        _leftPlayerBarImage.fillAmount = healthRatio;

        _leftPlayerBlinking.SetActive(healthRatio <= BlinkingThreshold);
        _rightPlayerBlinking.SetActive(1f - healthRatio <= BlinkingThreshold);
    }
}
