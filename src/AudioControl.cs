using UnityEngine;

/// <summary>
/// Plays the scene's sounds by name. enablesound is static, so the choice survives scene loads.
/// </summary>
public class AudioControl : MonoBehaviour
{
    public static AudioControl Instance;

    public static bool enablesound = true;

    public AudioSource[] sounds;

    void Start()
    {
        Instance = this;
    }

    public void OppenSound(string name)
    {
        if (!enablesound)
        {
            return;
        }
        for (int i = 0; i < sounds.Length; i++)
        {
            if (sounds[i].clip.name == name)
            {
                sounds[i].Play();
            }
        }
    }

    public void StopAllSound()
    {
        for (int i = 0; i < sounds.Length; i++)
        {
            sounds[i].Stop();
        }
    }
}
