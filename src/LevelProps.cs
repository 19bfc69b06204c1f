/*
 * Holds per-level tuning. The getters cap the monster chance at 0.4 and raise the health chance to
 * at least 0.08, whatever value was stored.
 */
using UnityEngine;
/// <summary>
/// Props that vary from level to level
/// </summary>
public class LevelProps {
    private const float MAX_LVL_MONSTER_CHANCE = 0.4f;
    private const float MIN_LVL_HEALTH_CHANCE = 0.08f;

    private float m_lvlMonsterChance;
    private float m_lvlHealthChance;

    public int m_lvlPlatformGap;
    public float m_lvlMaxPlatformY;

    public float m_levelMonsterChance {

        get {
            // A stored 0.6 reads back as 0.4; values below the cap come back unchanged.
            return Mathf.Min(m_lvlMonsterChance, MAX_LVL_MONSTER_CHANCE);
        }

        set {
            m_lvlMonsterChance = value;
        }
    }

    public float m_levelHealthChance {

        get {
            return Mathf.Max(m_lvlHealthChance, MIN_LVL_HEALTH_CHANCE);
        }

        set {
            m_lvlHealthChance = value;
        }
    }
}
