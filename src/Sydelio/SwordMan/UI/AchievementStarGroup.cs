using UnityEngine;
using UnityEngine.UI;

namespace Sydelio.SwordMan.UI
{
    /// <summary>
    /// Row of stars on an achievement: one star per step of the achievement, lit for the steps
    /// already passed. Stars beyond the step count are hidden.
    /// </summary>
    public class AchievementStarGroup : MonoBehaviour
    {
        [SerializeField] private Image[] stars = new Image[0];

        /// <summary>
        /// Lights the first current stars of total; current is clamped to 0..total, so a counter
        /// passed in place of a step index lights the whole row.
        /// </summary>
        public void SetStar(int current, int total)
        {
            var lit = Mathf.Clamp(current, 0, total);
            var activeSprite = Global.Instance.SpriteCache.GetCommonSprite("star_active");
            var inactiveSprite = Global.Instance.SpriteCache.GetCommonSprite("star_inactive");
            for (var i = 0; i < stars.Length; i++)
            {
                stars[i].gameObject.SetActive(i < total);
                stars[i].sprite = i < lit ? activeSprite : inactiveSprite;
            }
        }
    }
}
