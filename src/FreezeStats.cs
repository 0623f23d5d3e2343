using UnityEngine;

/// <summary>
/// Winter warmth of the player. curFreeze is warmth: maxFreeze is warm, at 0 the player takes
/// healthLostValue damage each freezeIncInterval outdoors.
/// </summary>
[System.Serializable]
public class FreezeStats
{
    public float maxFreeze = 100f;
    public float curFreeze = 100f;
    // Outdoors warmth changes by freezeIncValue (plus the skin's freezeResist) every
    // freezeIncInterval seconds: -1 a second empties a full bar in 100 s.
    public float freezeIncInterval = 1f;
    public float freezeIncValue = -1f;
    // Added every 0.1 s inside a house: 5 a second.
    public float warmIncValue = 0.5f;
    // Icy water and digging snow cost warmth.
    public float freezeForDrink = -10f;
    public float freezeForDigging = -5f;
    public int healthLostValue = 5;
    // Ascending thresholds of the frozen fraction 1 - curFreeze / maxFreeze, one per texture.
    // Index 0 is the unfrozen look; at least two entries are needed.
    public float[] freezeTextureEnableValues = new float[] { 0f, 0.3f, 0.6f };
    public int curFreezeTextureIndex;
    public Texture[] freezeBodyTextures = new Texture[3];
    public Texture[] freezeWingsTextures = new Texture[3];
}
