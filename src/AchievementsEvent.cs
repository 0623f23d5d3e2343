/*
 * Names thirteen game events for achievements; declaration order fixes each one's integer value.
 */
using UnityEngine;

public enum AchievementsEvent
{
    FLY_START,
    FLY_END,
    GOLD_CORN,
    FAMILY_CREATED,
    ENEMY_DEFEAT,
    HOUSE_VISITED,
    LEVEL_UP,
    FOOD_EATED,
    REGION_EXPLORED,
    ICE_CORN,
    DIGGED,
    CHILD_GROW,
    WINTER_PASSED
}
