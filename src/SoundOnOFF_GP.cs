/*
 * Sound toggle for gameplay scenes that shares the "Sound" PlayerPrefs key with the menu. Start
 * applies the saved state to AudioListener.pause and the shown sprite, and Sound flips that state
 * and saves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOnOFF_GP : MonoBehaviour {

    public Sprite SoundOnSprite;
    public Sprite SoundOffSprite;

    private AudioSource audioSource;
    public AudioClip impact;

    public GameObject S;

    // Use this for initialization
    void Start () {

        audioSource = GetComponent<AudioSource>();
        // GetInt returns 0 for a missing key, so if the menu never wrote its default, sound starts
        // paused here.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            S.GetComponent<Image>().sprite = SoundOffSprite;
            AudioListener.pause = true;
        }
        else
        {
            S.GetComponent<Image>().sprite = SoundOnSprite;
            AudioListener.pause = false;
        }
	
	}

    public void Sound()
    {

        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            S.GetComponent<Image>().sprite = SoundOffSprite;
            AudioListener.pause = true;
            PlayerPrefs.SetInt("Sound", 0);
        }
        else
        {
            S.GetComponent<Image>().sprite = SoundOnSprite;
            AudioListener.pause = false;
            PlayerPrefs.SetInt("Sound", 1);
        }

        audioSource.PlayOneShot(impact, 0.7F);
    }


}
