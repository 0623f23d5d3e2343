/// <summary>
/// Holds the string identifiers passed to the social platform API. Most are achievement IDs. The
/// two leaderboard_ constants are the board IDs that WindowMenu.LeaderbordButton hands to
/// Social.ReportScore for the corn-points and experience scores. Social reports address
/// achievements and leaderboards by these exact strings, so each value has to match the ID the
/// platform knows for that entry. Every member is a const string, so its value is copied into each
/// caller when that caller is compiled. A changed value reaches other assemblies only after they
/// are rebuilt.
/// </summary>
public static class GPConst
{
    public const string achievement_explorer = "ACHIEVEMENT_EXPLORER_ID";
    public const string achievement_explorer_swamp = "ACHIEVEMENT_EXPLORER_SWAMP_ID";
    public const string achievement_veteran = "ACHIEVEMENT_VETERAN_ID";
    public const string achievement_explorer_water = "ACHIEVEMENT_EXPLORER_WATER_ID";
    public const string achievement_guttler = "ACHIEVEMENT_GUTTLER_ID";
    public const string achievement_homes_sweet_homes = "ACHIEVEMENT_HOMES_SWEET_HOMES_ID";
    public const string achievement_gatherer = "ACHIEVEMENT_GATHERER_ID";
    public const string achievement_ace = "ACHIEVEMENT_ACE_ID";
    public const string achievement_grow_baby = "ACHIEVEMENT_GROW_BABY_ID";
    public const string achievement_cyborg = "ACHIEVEMENT_CYBORG_ID";
    public const string achievement_explorer_dead_actor = "ACHIEVEMENT_EXPLORER_DEAD_ACTOR_ID";
    public const string achievement_gold_rush = "ACHIEVEMENT_GOLD_RUSH_ID";
    public const string achievement_glider = "ACHIEVEMENT_GLIDER_ID";
    public const string achievement_explorer_twins_hill = "ACHIEVEMENT_EXPLORER_TWINS_HILL_ID";
    public const string achievement_explorer_dead_giant = "ACHIEVEMENT_EXPLORER_DEAD_GIANT_ID";
    public const string achievement_explorer_road_to_heaven = "ACHIEVEMENT_EXPLORER_ROAD_TO_HEAVEN_ID";
    public const string achievement_squaddie = "ACHIEVEMENT_SQUADDIE_ID";
    public const string leaderboard_leaderboard_xp = "LEADERBOARD_XP_ID";
    public const string achievement_gourmet = "ACHIEVEMENT_GOURMET_ID";
    public const string achievement_owner_of_the_forest = "ACHIEVEMENT_OWNER_OF_THE_FOREST_ID";
    public const string achievement_explorer_little_hill = "ACHIEVEMENT_EXPLORER_LITTLE_HILL_ID";
    public const string achievement_experienced = "ACHIEVEMENT_EXPERIENCED_ID";
    public const string achievement_family = "ACHIEVEMENT_FAMILY_ID";
    public const string achievement_explorer_wolf_path = "ACHIEVEMENT_EXPLORER_WOLF_PATH_ID";
    public const string achievement_oldtimer = "ACHIEVEMENT_OLDTIMER_ID";
    public const string achievement_newbie = "ACHIEVEMENT_NEWBIE_ID";
    public const string achievement_explorer_amanita_valley = "ACHIEVEMENT_EXPLORER_AMANITA_VALLEY_ID";
    public const string achievement_explorer_mushroom_hollow = "ACHIEVEMENT_EXPLORER_MUSHROOM_HOLLOW_ID";
    public const string achievement_home_sweet_home = "ACHIEVEMENT_HOME_SWEET_HOME_ID";
    public const string achievement_soldier = "ACHIEVEMENT_SOLDIER_ID";
    public const string achievement_snowthrower = "ACHIEVEMENT_SNOWTHROWER_ID";
    public const string achievement_explorer_wolf_cliff = "ACHIEVEMENT_EXPLORER_WOLF_CLIFF_ID";
    public const string achievement_explorer_snake_lair = "ACHIEVEMENT_EXPLORER_SNAKE_LAIR_ID";
    public const string leaderboard_leaderboard_points = "LEADERBOARD_POINTS_ID";
    public const string achievement_siberian_squirrel = "ACHIEVEMENT_SIBERIAN_SQUIRREL_ID";
    public const string achievement_ice_rush = "ACHIEVEMENT_ICE_RUSH_ID";
}
