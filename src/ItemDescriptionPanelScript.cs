/*
 * Drives the detail panel for one bonus. selectItem fills the localized texts, price and picture
 * and sets the buy button's state, and BuyItem deducts the price, records the bonus, applies its
 * effect and saves. Affordability is judged against TimeLinePanel.m_cashPreviewAmount, and a
 * purchase resets that preview to the new cash.
 */
using I2.Loc;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemDescriptionPanelScript : MonoBehaviour {

	public float panelMoveSpeed = 1000;
	public Color BuyButtonTextColor, BuyButtonDisabledTextColor;
    public Animator TimeAndCashPanel;
    public TimeLineController TimeLinePanel;
    public ListItemsPanelScript ListItemsPanel;
	public TextMeshProUGUI itemPrice;
    public Localize itemTitle, itemEffect, itemDescription;
    public Button buyButton;
    public TextMeshProUGUI buyButtonText;
    public TextMeshProUGUI bankAccountValueTextGui;
    public Image itemPicture;

    private BonusInfo selectedBonus;
    private AudioSource buySound, clickSound;

    public void Start()
    {
        var sounds = GetComponents<AudioSource>();
        // Depends on component order on this GameObject: the first AudioSource is the buy sound
        // and the second the click sound. Fewer than two sources throws here.
        buySound = sounds[0];
        clickSound = sounds[1];
    }

    public void selectItem(BonusInfo clickedItem, Sprite visualRepresentation)
    {
        clickSound.Play();
        selectedBonus = clickedItem;
        itemTitle.PrimaryTermModifier = Localize.TermModification.ToUpper;
        itemTitle.SetTerm(selectedBonus.currentBonus.descriptions.name);
        itemEffect.SetTerm(selectedBonus.currentBonus.descriptions.effectDescription);
        itemDescription.SetTerm(selectedBonus.currentBonus.descriptions.description);
        // N0 adds group separators and no decimals, so 1200000 shows as 1,200,000 under an English
        // culture.
        itemPrice.text = selectedBonus.currentBonus.Price.ToString("N0");
        itemPicture.sprite = visualRepresentation;

        // Three states: owned hides the button, unaffordable shows it disabled and dimmed, and
        // otherwise it is shown and clickable. For example, a 300000 price against a 250000
        // preview disables it.
        if (GameManager.HasThisBonus(selectedBonus.bonusType))
        {
            buyButton.gameObject.SetActive(false);
        }
        else if (selectedBonus.currentBonus.Price > TimeLinePanel.m_cashPreviewAmount)
        {
            buyButtonText.color = BuyButtonDisabledTextColor;
            buyButton.gameObject.SetActive(true);
            buyButton.interactable = false;
        }
        else
        {
            buyButtonText.color = BuyButtonTextColor;
            buyButton.interactable = true;
            buyButton.gameObject.SetActive(true);
        }

        GetComponent<Animator>().Play("Show");
        TimeAndCashPanel.Play("Up");
    }

	private IEnumerator waitAndClosePanel(float waitDuration)
	{
		yield return new WaitForSeconds(waitDuration);
		gameObject.SetActive(false);
	}
	
	public void BuyItem()
	{
        // Ownership is checked again at purchase time so a repeated click cannot apply an effect
        // twice.
        if (GameManager.HasThisBonus(selectedBonus.bonusType))
        {
            ListItemsPanel.updateButtons();
            return;
        }

        // When the price exceeds the preview, nothing happens and the panel stays open.
        if (selectedBonus.currentBonus.Price <= TimeLinePanel.m_cashPreviewAmount)
		{
            buySound.Play();

			// The timeline change is validated before cash is deducted. The preview is then synced
			// to the reduced cash so later checks use it.
			TimeLinePanel.ValidateChange();
            GameManager.PlayerInfo.currentCash -= selectedBonus.currentBonus.Price;
            TimeLinePanel.m_cashPreviewAmount = GameManager.PlayerInfo.currentCash;
            // Every purchase, of any bonus, raises maxCoinPerRow by one.
            GameManager.CoinStats.maxCoinPerRow++;
            bankAccountValueTextGui.text = GameManager.PlayerInfo.currentCash.ToString("N0");
            TimeLinePanel.m_bankAccountPopup.text = GameManager.PlayerInfo.currentCash.ToString("N0");
            // The bonus is recorded as owned before its effect runs, and SaveData follows both.
            GameManager.PlayerInfo.BoughtObjects.Add(selectedBonus.currentBonus.BonusType);
            selectedBonus.currentBonus.applyEffect();
			GameManager.SaveData();

			ListItemsPanel.updateButtons();
			TimeLinePanel.Start();
            GetComponent<Animator>().Play("Hide");
            TimeAndCashPanel.Play("Down");
        }
	}

	public void GoBack()
	{
        clickSound.Play();
        GetComponent<Animator>().Play("Hide");
        TimeAndCashPanel.Play("Down");
	}

	// Update is called once per frame
	void Update () {
	}
}
