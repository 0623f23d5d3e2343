/*
 * Declares the event kinds IQuest.EventAction receives, plus a separate two-value mode stating
 * whether a listener is required.
 */
using UnityEngine;

public enum QuestEvent
{
    FOOD_EATED,
    AI_KILLED,
    SLEEPED,
    HOUSE_ENTER,
    DROP_IN_HOUSE,
    HAVE_WIFE,
    HAVE_CHILD,
    GOLD_CORN_FINDED,
    TERRITORY_EXPLORED,
    WATER_DRINKED,
    CHILD_GROW_ACTION,
    ICE_CORN_FINDED
}

public enum MessengerMode
{
    DONT_REQUIRE_LISTENER,
    REQUIRE_LISTENER
}
