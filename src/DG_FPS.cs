using UnityEngine;

/// <summary>
/// Frame rate counter: fps is the average over the frames of the last updateInterval seconds.
/// </summary>
public class DG_FPS : MonoBehaviour
{
    public float fps;
    public float updateInterval = 0.5f;
    private float timeSum;
    private int frames;

    void Update()
    {
        timeSum += Time.deltaTime;
        frames++;
        // While the game is paused no time passes and the last value is kept.
        if (timeSum >= updateInterval)
        {
            fps = frames / timeSum;
            timeSum = 0f;
            frames = 0;
        }
    }
}
