/*
 * Plays sound effects and season music through the AudioSource on the main camera. LoadAudioSource
 * fetches it after each scene except "Preload". PlayAudioClip plays clips[i] at volumes[i] for a
 * SoundIndex and does nothing while no source is set. MainSound takes the clip and volume for the
 * current Season from seasonClips and seasonVolumes, then plays or stops it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [HideInInspector] public AudioSource audioSource;
    [SerializeField]private AudioClip[] clips;
    [SerializeField] private AudioClip[] seasonClips;
    [SerializeField] private float[] volumes;
    [SerializeField] private float[] seasonVolumes;

    public void Init()
    {
        AudioListener.volume = 1;
    }

    public void LoadAudioSource()
    {
        if(!Managers.windowManager.levelName.Equals("Preload"))
        {
            audioSource = Camera.main.gameObject.GetComponent<AudioSource>();
        }
    }

    public void PlayAudioClip(SoundIndex clipIndex)
    {
        if(audioSource != null)
        {
            // PlayOneShot lets effects overlap without replacing the music clip.
            audioSource.PlayOneShot(clips[(int)clipIndex], volumes[(int)clipIndex]);
        }
    }

    public void MainSound(bool play = true)
    {
        if (audioSource == null)
        {
            audioSource = Camera.main.gameObject.GetComponent<AudioSource>();
        }

        audioSource.clip = (seasonClips[(int)Managers.seasonManager.curSeason]);
        audioSource.volume = (seasonVolumes[(int)Managers.seasonManager.curSeason]);

        if (!play)
        {
            audioSource.Stop();
        }
        else
        {
            audioSource.Play();
        }
    }
}
