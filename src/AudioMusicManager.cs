using UnityEngine;

public class AudioMusicManager
{
    /// <summary>
    /// Plays the clip Resources/audio/id through the audio manager's source.
    /// </summary>
    public static void PlayEffectByID(string id)
    {
        GameObject.Find(FunctionSwitch.AUDIOMGR).GetComponent<AudioSource>().PlayOneShot(Resources.Load<AudioClip>("audio/" + id));
    }
}
