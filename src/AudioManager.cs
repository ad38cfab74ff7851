/*
 * Plays named sound clips at a scene position through a globally reachable instance. Each call
 * looks the clip up by name, spawns a temporary object with an AudioSource at that spot, and
 * schedules the object's removal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;
    public List<AudioClip> clips;

    private void Awake()
    {
        Instance = this;
    }

    public void PlayAudio(string clipName, Transform t)
    {
        var clip = clips.Find(o => o.name == clipName);
        if (clip != null)
        {
            var go = new GameObject
            {
                transform =
                {
                    position = t.transform.position
                }
            };
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.PlayOneShot(clip);
            // Half a second past the clip length keeps the object alive until playback ends.
            Destroy(go, clip.length + 0.5f);
        }
        else
        {
            Debug.Log("AUDIO NAO ENCONTRADO! " + clipName);
        }
    }


}
