// Stand-in for Unity's AudioSource: the audio device reports what plays where.
namespace UnityEngine;

public class AudioSource : Component
{
    public AudioClip clip;

    public void Play() => PlayOneShot(clip);
    public void PlayOneShot(AudioClip clip) => Engine.Report($"sound {clip.name} at {transform.position}");
}
