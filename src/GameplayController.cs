/*
 * Runs game start and background music. GameStart resets the panel wall, turns selected or zoomed
 * items back into held items and saves them, clears the item frame and starts the first clip.
 * PlayClearMusic fades that clip out and then plays the second one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PathologicalGames;

public class GameplayController : MonoBehaviour
{

    public AudioSource m_AudioSource;
    public AudioClip m_WasureraretaAudioSource;
    public AudioClip m_BifuAudioSource;

    private bool m_OnSpotSound;
    private float m_Timer;

    void Awake()
    {
        // Keeps this object, and the music it plays, alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    void GameStart()
    {

        GameObject.FindWithTag("PanelWall").SendMessage("GameStartInitProc");


        // Any SELECT_ITEM or ZOOM_ITEM entry becomes GET_ITEM before saving, so no item starts the
        // new game selected or zoomed.
        for(int i = 0; i < ApplicationController.itemInfo.Length; i++)
        {
            if( ApplicationController.itemInfo[i] == Const.ItemInfo.SELECT_ITEM || ApplicationController.itemInfo[i] == Const.ItemInfo.ZOOM_ITEM )
            {
                ApplicationController.itemInfo[i] = Const.ItemInfo.GET_ITEM;
            }
        }
        ApplicationController.SaveItemInfoProc();

        GameObject.FindWithTag("ItemController").SendMessage("ClearFrameImage");

        m_AudioSource.clip = m_WasureraretaAudioSource;
        PlayMusic();
    }

    void PlayMusic()
    {
        // The guard stops a second call from restarting a clip that is already playing.
        if( m_AudioSource.isPlaying == false)
        {
            m_AudioSource.Play();
        }
    }

    void StopMusic()
    {
        if( m_AudioSource.isPlaying == true)
        {
            m_AudioSource.Stop();
            m_OnSpotSound = false;
        }
    }

    void StartSpotSound()
    {
        m_Timer = 90.0f;
        m_OnSpotSound = true;
    }

    void StopSpotSound()
    {
        m_OnSpotSound = false;
    }
    
    void PlayClearMusic()
    {
        // The fade drives the volume to 0, so the saved level is put back before the next clip
        // plays; otherwise that clip would start silent.
        float max_vol = m_AudioSource.volume;
        m_AudioSource.DOFade(0, 2.5f)
        .SetEase(Ease.InCubic)
        .OnComplete(() =>
        {
            m_AudioSource.volume = max_vol;
            m_AudioSource.clip = m_BifuAudioSource;
            m_AudioSource.Play();
        });
    }
}
