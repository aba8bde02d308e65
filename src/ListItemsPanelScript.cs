/*
 * Builds the store grid of bonus entries from GameManager.BonusInfoList, sizes its RectTransform
 * to fit the children, and refreshes each entry's button on request. updateButtons does nothing
 * until Start has run and set m_isInit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ListItemsPanelScript : MonoBehaviour {

    [SerializeField] public GameObject TimeAndCashPanel;
	[SerializeField] public ItemDescriptionPanelScript ItemDescriptionPanel;
	[SerializeField] public TimeLineController TimeLinePanel;
	[SerializeField] private ShopItem BonusPrefab;
	[SerializeField] private GameObject BlankBonusPrefab;
	private bool m_isInit;
	
	void Start()
	{
        PopulateScroll();
        // Three items per row, 150 units per row, plus 60. Blank fillers count too, so 7 children
        // give 3 rows and a height of 510.
        float height = 150f * Mathf.Ceil(transform.childCount/3f) + 60;
        GetComponent<RectTransform>().sizeDelta = new Vector2(405, height);
        m_isInit = true;
        updateButtons();
	}
	
	void PopulateScroll()
	{
        UnityUIHelper.ClearChildren(transform);
        // Each category is sorted by ascending Price, and sorting triggers each bonus's one-time
        // localized price lookup.
        var enemyEnhancers = GameManager.BonusInfoList.BonusList.Values.Where(x => x.Category == BonusCategory.RivalEnhancer).OrderBy(x => x.Price).ToList();
        var playerEnhancers = GameManager.BonusInfoList.BonusList.Values.Where(x => x.Category == BonusCategory.PlayerEnhancer).OrderBy(x => x.Price).ToList();
        var coinEnhancers = GameManager.BonusInfoList.BonusList.Values.Where(x => x.Category == BonusCategory.CoinEnhancer).OrderBy(x => x.Price).ToList();

        // Each category adds exactly maxHeight children, with blanks padding the shorter ones.
        // With five bonuses per category there are 15 children and Start computes a height of 810.
        int maxHeight = Mathf.Max(enemyEnhancers.Count, Mathf.Max(playerEnhancers.Count, coinEnhancers.Count));
		AddColumn(maxHeight, enemyEnhancers);
		AddColumn(maxHeight, playerEnhancers);
		AddColumn(maxHeight, coinEnhancers);
    }

    public void AddColumn(int p_size, List<Bonus> p_bonuses)
    {
        for (int i = 0; i < p_size; i++)
        {
            if(i < p_bonuses.Count)
            {
                ShopItem item = Instantiate(BonusPrefab, transform);
                item.ListItemsPanelScript = this;
                // The GameObject is named after the name term key, not the translated text.
                item.name = p_bonuses[i].descriptions.name;
                item.bonusType = p_bonuses[i].BonusType;
            }
            else
            {
                Instantiate(BlankBonusPrefab, transform);
            }
        }
    }

    public void updateButtons()
    {
        /*This is to avoid a null exception in low - immersion mode*/
        if(m_isInit)
        {
            // GetComponentsInChildren without arguments skips inactive entries.
            foreach (ShopItem item in GetComponentsInChildren<ShopItem>())
            {
                item.updateButton();
            }
        }
    }
}
