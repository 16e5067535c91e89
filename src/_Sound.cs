/*
 * Plays its AudioSource's clip once and then destroys its own object.
 */
using UnityEngine;

public class _Sound : MonoBehaviour
{
    float LifeTime = 0;
    public AudioSource audioSource;

    public bool _Enable_Pause = true;

    void Update()
    {
        // Waits until a clip is assigned, so the spawner can set it after Instantiate; a LifeTime
        // of 0 marks playback as not yet started.
        if (audioSource.clip == null)
        {
            return;
        }
        
        if(LifeTime == 0)
        {
            LifeTime = audioSource.clip.length;
            audioSource.Play();
        }

        // Time.deltaTime is 0 while timeScale is 0, so the countdown holds during a pause.
        LifeTime -= Time.deltaTime;
        if (LifeTime > 0)
        {
            return;
        }

        Destroy(this.gameObject);
    }
}
