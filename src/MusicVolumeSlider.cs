/*
 * Binds a music volume slider and a mute button to the music settings. Awake fills missing
 * references and wires both controls, and each change ends in Sync, which redraws the music icon
 * and writes the stored volume back into the slider. Either control may be missing, and each step
 * checks for null.
 */
using UnityEngine;

public class MusicVolumeSlider : MonoBehaviour
{
    public UIProgressBar slider;
    public UIButton musicToggleButton;

    internal void DefaultFill()
    {
        if (slider == null)
        {
            slider = GetComponent<UIProgressBar>();
        }
        if (musicToggleButton == null)
        {
            musicToggleButton = GetComponent<UIButton>();
        }
    }
    void Awake()
    {
        DefaultFill();

        if (musicToggleButton != null)
        {
            // Syncing after the toggle updates the icon to the new muted state at once.
            EventDelegate.Set(musicToggleButton.onClick, delegate() {
                SoundUtils.ToggleMusic();
                Sync();
            });

        }
    
        if (slider != null)
        {
            EventDelegate.Set(slider.onChange, OnMusicVolumeChange);
        }
        Sync();
    }

    void SyncVisibility()
    {
    }

    internal void Sync()
    {
        SyncVisibility();
        SyncMusicIcon();
        SyncSliderValues();
    }

    void OnEnable()
    {
        Sync();
    }

    void SyncSliderValues()
    {
        if (slider != null)
        {
            slider.value = SoundUtils.GetMusicVolume();
        }

    }

    public void SyncMusicIcon()
    {
        if (musicToggleButton != null)
        {
            if (!SoundUtils.IsMusicMuted())
            {
                musicToggleButton.transform.SetSpriteName("music-on");

            }
            else
            {
                musicToggleButton.transform.SetSpriteName("music-off");
            }
        }
    }


    void OnMusicVolumeChange()
    {
        // UIProgressBar.current is the bar that raised onChange, so the value comes from the
        // sender.
        var value = UIProgressBar.current.value;
        SoundUtils.SetMusicVolume(value);
        Sync();
    }
}
