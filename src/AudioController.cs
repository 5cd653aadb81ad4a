/*
 * Plays one-shot sounds by spawning a copy of audioPrefab for each clip, which needs an
 * AudioSource on it. A coroutine destroys each copy once its sound stops. Clips can be passed in
 * directly or loaded from a Resources path.
 */
using System.Collections;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public GameObject audioPrefab;
    private void Awake()
    {

    }
    public void PlayOnceAudio(AudioClip clip)
    {
        var tempAudio = Instantiate(audioPrefab);
        tempAudio.name = "Audio_" + clip.name;
        tempAudio.GetComponent<AudioSource>().clip = clip;
        tempAudio.GetComponent<AudioSource>().volume = 1;
        tempAudio.GetComponent<AudioSource>().priority = 0;
        tempAudio.GetComponent<AudioSource>().Play();

        StartCoroutine(DestroyObjectOnEnd(tempAudio));
    }
    /// <summary>
    /// Checks isPlaying once per frame, so the spawned object is destroyed only after its playback
    /// ends.
    /// </summary>
    private IEnumerator DestroyObjectOnEnd(GameObject gameObject)
    {
        while (gameObject.GetComponent<AudioSource>().isPlaying)
        {
            yield return null;
        }

        Destroy(gameObject);
    }

    public void PlayOnceAudioByPath(string path)
    {
        PlayOnceAudio(LoadAudioClip(path));
    }

    public AudioClip LoadAudioClip(string path)
    {
        // The as cast yields null when the loaded asset is not an AudioClip.
        return Resources.Load(path) as AudioClip;
    }
    public void ClickSound()
    {
        PlayOnceAudio(LoadAudioClip("Music/RicoChef_ButtonClick"));
    }
}
