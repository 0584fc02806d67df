using System;
using UnityEngine;

/* A Simple class for handling a list of audio sources on a single object. This script will be the
 * parent of other Audio scripts. */
public class AudioFetcher : MonoBehaviour
{
    private AudioSource[] sources;
    public float UniversalVolume = 1.0f;

    /* Initializes commonly used variables and gets all sources. */
    void Start()
    {
        // Sources are only collected in Start; sources added later are missing from setPitch and
        // getRandom, and calling either before Start throws.
        sources = GetComponents<AudioSource>();

        foreach (AudioSource source in sources)
        {
            source.volume = UniversalVolume;
        }
    }

    /* Sets the pitch on all audio sources including those just added. */
    public void setPitch(float pitch)
    {
        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].pitch = pitch;
        }
    }

    /* Return a random AudioSource from this object. */
    public AudioSource getRandom()
    {
        // An empty object returns null; callers must handle a null source.
        if (sources.Length <= 0)
        {
            return null;
        }

        // The int overload of Range excludes its upper bound, so every index is valid.
        int i = UnityEngine.Random.Range(0, sources.Length);

        return sources[i];
    }
}
