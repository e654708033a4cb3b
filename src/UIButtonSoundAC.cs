/*
 * Plays the sound named by the chosen SoundList value when the UI event matching the selected
 * trigger reaches this object, but only while the component is enabled.
 */
using UnityEngine;

/// <summary>
/// Same as UIButtonSounds.cs, but using a AudioController soundData event instead.
/// </summary>

public class UIButtonSoundAC : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }

    public Trigger trigger;
    public SoundList Sound = SoundList.Tap;

    void OnHover (bool isOver) { if (enabled) { if (isOver && trigger == Trigger.OnMouseOver || !isOver && trigger == Trigger.OnMouseOut) AudioController.Play(Sound.ToString()); } }
    /// <summary>
    /// One press message carries both press and release, and isPressed tells them apart.
    /// </summary>
    void OnPress (bool isPressed) { if (enabled) { if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease) AudioController.Play(Sound.ToString()); } }
    void OnClick () { if (enabled && trigger == Trigger.OnClick) AudioController.Play(Sound.ToString()); }
}
