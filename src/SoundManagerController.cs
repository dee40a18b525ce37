using UnityEngine;

public class SoundManagerController : MonoBehaviour
{
    public static SoundManagerController Instance;
    public AudioClip BossNo;
    public AudioClip EnemyDie;
    private AudioSource _audio;

    void Awake()
    {
        Instance = this;
        // PlaySound assumes an AudioSource on this same object.
        _audio = GetComponent<AudioSource>();
    }

    public void PlaySound(AudioClip clip, float volume)
    {
        _audio.PlayOneShot(clip, volume);
    }
}
