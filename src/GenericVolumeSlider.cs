/*
 * Binds a sound-effects volume slider and a mute button to the sound settings. Awake fills missing
 * references and wires both controls, and each change ends in Sync, which redraws the mute icon
 * and writes the stored volume back into the slider. Either control may be absent, and each step
 * checks for null.
 */
using UnityEngine;

public class GenericVolumeSlider : MonoBehaviour {
    public UIProgressBar slider;
    public UIButton soundToggleButton;

    internal void DefaultFill()
    {
        if (slider == null)
        {
            slider = GetComponent<UIProgressBar>();
        }
        if (soundToggleButton == null)
        {
            soundToggleButton = GetComponent<UIButton>();
        }
    }
    void Awake()
    {
        DefaultFill();

        if (soundToggleButton != null)
        {
            // Syncing right after the toggle makes the icon show the new muted state at once.
            EventDelegate.Set(soundToggleButton.onClick, delegate()
            {
                SoundUtils.ToggleSound();
                Sync();
            });

        }
    
        if (slider != null)
        {
            EventDelegate.Set(slider.onChange, OnGenericVolumeChange);
        }
        Sync();
    }

    void SyncVisibility()
    {
    }


    internal void Sync()
    {
        SyncVisibility();
        SyncSoundIcon();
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
            slider.value = SoundUtils.GetSoundsVolume();
        }
     }

    public void SyncSoundIcon()
    {
        if (soundToggleButton != null)
        {
            if (!SoundUtils.IsSoundMuted())
            {
                soundToggleButton.transform.SetSpriteName("sound-on");
               
            }
            else
            {
                soundToggleButton.transform.SetSpriteName("sound-off");
            }
        }
    }



    void OnGenericVolumeChange()
    {
        // UIProgressBar.current is the bar raising onChange, so the value is read from the sender,
        // not the field.
        var value = UIProgressBar.current.value;
        SoundUtils.SetSoundsVolume(value);
        Sync();
    }
}
