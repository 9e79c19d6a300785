/*
 * Plays audio from an inspector-filled list of sources chosen by fixed index. Start begins music
 * and ambience, plays a cage clip once at a set position and schedules random sounds. Other
 * scripts trigger the named effects.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sound : MonoBehaviour
{ 
    public List<AudioSource> audioList = new List<AudioSource>();
    AudioSource _playerAudioSource;
    public AudioClip ambientCages;
    private int randomTime;
    private int randomSound;
    public Vector3 ambientCagesPosition;

    // Start is called before the first frame update
    void Start()
    {         
        _playerAudioSource = GetComponent<AudioSource>();
        //music
        audioList[0].Play(); 
        //ambience
        audioList[1].Play();
        AudioSource.PlayClipAtPoint(ambientCages, ambientCagesPosition, 0.3f); 
        //random sounds
        randomTime = Random.Range(5, 10);       
        // The interval is drawn once as a whole number from 5 to 9, since the int overload
        // excludes 10. The first call comes after 5 seconds.
        InvokeRepeating("RandomSound", 5, randomTime);       
    }

    // Update is called once per frame
    void Update()
    {

    }

    //sounds
    public void IdleSound()
    {
        _playerAudioSource.Play();
    }
       
    public void SniffSound()
    {
        audioList[2].Play();
    }

    public void RandomSound()
    {
        randomSound = Random.Range(0, 100);
        // Values 0 to 99 split into 66 to 99, 33 to 65 and 0 to 32, giving each source about a
        // third of the calls.
        if (randomSound >= 66)
        {
            audioList[9].Play();
        }
        else if(randomSound >= 33)
        {
            audioList[6].Play();
        }
        else
        {
            audioList[8].Play();
        }
    }

    public void WalkSound()
    {
        audioList[4].Play();
    }

    public void CollectItem()
    {
        audioList[10].Play();
    }
}
