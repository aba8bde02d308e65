/*
 * Swaps a speaker icon to match the MusicManager mute state: Start shows the current state, and
 * Toggle flips the mute state and the icon together.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSound : MonoBehaviour
{

    public Sprite SpriteOn;
    public Sprite SpriteOff;

    public Image ImageComponent;


    private void Start()
    {
        if (MusicManager.Instance.IsMuted)
        {
            ImageComponent.sprite = SpriteOff;
        }
        else
        {
            ImageComponent.sprite = SpriteOn;            
        }
    }

    public void Toggle()
    {
        if (!MusicManager.Instance.IsMuted)
        {
            MusicManager.Instance.Mute();
            ImageComponent.sprite = SpriteOff;
        }
        else
        {
            MusicManager.Instance.Unmute();
            ImageComponent.sprite = SpriteOn;
        }
    }
}
