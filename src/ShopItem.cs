/*
 * Shows one shop bonus: its sprite and price, whether the player already owns it, and whether the
 * cash previewed on the timeline can afford it. Selecting the item plays a sound if one is present
 * and passes the item to the description panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopItem : BonusInfo
{
    public ListItemsPanelScript ListItemsPanelScript;

    Button button;
    AudioSource audioSource;

    [SerializeField]
    private Image ItemPicture;
    [SerializeField]
    private TextMeshProUGUI ItemPrice;
    [SerializeField]
    private Image ItemChecked;


    [SerializeField]
    private Color green = new Color(0f, 0f, 0f);

    [SerializeField]
    private Color red = new Color(0f, 0f, 0f);

    private bool m_isInit;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        button = GetComponent<Button>();

        ItemPrice.text = currentBonus.Price.ToString("N0");
        ItemPicture.sprite = currentBonus.sprite;
        ItemPicture.color = Color.white;

        button.interactable = true;


        // updateButton returns early until this is set, so calls that arrive before Start leave
        // the display untouched.
        m_isInit = true;
        updateButton();
    }
    public void selectBonus()
    {
        if (audioSource!=null)
        {
            audioSource.Play();
        }
        
        ListItemsPanelScript.ItemDescriptionPanel.selectItem(this, ItemPicture.sprite);
    }
    public void updateButton()
    {
        if (!m_isInit)
            return;

        if (GameManager.HasThisBonus(bonusType))
        {
            ItemPicture.color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
            ItemPrice.gameObject.SetActive(false);
            ItemChecked.gameObject.SetActive(true);
        }
        else
        {
            ItemChecked.gameObject.SetActive(false);
            ItemPicture.color = Color.white;
            // Compares against the timeline's preview amount rather than current cash, so the
            // price turns green once enough years are queued on the slider to afford it.
            if (ListItemsPanelScript.TimeLinePanel.m_cashPreviewAmount >= currentBonus.Price)
                ItemPrice.color = green;
            else
                ItemPrice.color = red;
        }
    }
}
