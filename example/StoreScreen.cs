/*
 * Builds the whole store screen in code under p_root: the time-and-cash panel with its year and
 * play buttons, the timeline with its slider and work buttons, the shop list, and the item
 * description panel. Each section creates its nodes and then hands references to the scripts of
 * the sections before it, so the panels end up wired to one another. The cash texts go to three
 * scripts and the age text to two, so all of them write the same objects. Shop rows come from a
 * prefab that BuildShopItem fills.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store scene: time and cash, the timeline slider, the shop list and the item description.
/// </summary>
public static class StoreScreen
{
    public static void Build(GameObject p_root)
    {
        Transform root = p_root.transform;

        // Time and cash
        GameObject timeAndCash = Kit.Node("TimeAndCash", root);
        // Kept because the description script takes this Animator, not the panel script, as its
        // TimeAndCashPanel.
        Animator timeAndCashAnimator = timeAndCash.AddComponent<Animator>();
        timeAndCash.AddComponent<AudioSource>();
        TimeAndCashPanelScript timeAndCashScript = timeAndCash.AddComponent<TimeAndCashPanelScript>();
        // These cash texts are shared: the timeline gets both, and the description gets
        // bankAccount, so every panel that shows cash writes to the same objects.
        TextMeshProUGUI bankAccount = Kit.Text("BankAccount", timeAndCash.transform);
        TextMeshProUGUI bankAccountPopup = Kit.Text("BankAccountPopup", timeAndCash.transform);
        timeAndCashScript.dailySalaryTextGui = Kit.Text("DailySalary", timeAndCash.transform);
        timeAndCashScript.dailySalaryTextPopup = Kit.Text("DailySalaryPopup", timeAndCash.transform);
        Kit.Set(timeAndCashScript, "bankAccountValueTextGui", bankAccount);
        Kit.Set(timeAndCashScript, "bankAccountValuePopup", bankAccountPopup);
        Button plusOneYear = Kit.Button("PlusOneYear", timeAndCash.transform, timeAndCashScript.AddOneYear);
        // Both year buttons use the one term Store/PlusYears and differ only by the YEARS value.
        // SetParameterValue writes the label again at once if a Localize sits on the same object.
        ParamsTerm("PlusOneYearLabel", plusOneYear.transform, "Store/PlusYears").SetParameterValue("YEARS", "1");
        Button plusTenYears = Kit.Button("PlusTenYears", timeAndCash.transform, timeAndCashScript.AddTenYears);
        ParamsTerm("PlusTenYearsLabel", plusTenYears.transform, "Store/PlusYears").SetParameterValue("YEARS", "10");
        Button play = Kit.Button("Play", timeAndCash.transform, timeAndCashScript.StartTheGame);
        Kit.Term("PlayLabel", play.transform, "Store/Play");

        // Timeline
        TimeLineController timeLine = Kit.Node<TimeLineController>("TimeLine", root);
        Transform timeLineTransform = timeLine.transform;
        ((RectTransform)timeLineTransform).sizeDelta = new Vector2(400, 60);
        timeLine.m_overallBackground = (RectTransform)Kit.Node("OverallBackground", timeLineTransform).transform;
        // Same size as the timeline itself, so the background covers it exactly.
        timeLine.m_overallBackground.sizeDelta = new Vector2(400, 60);
        timeLine.m_currentAgeBackground = (RectTransform)Kit.Node("CurrentAgeBackground", timeLineTransform).transform;
        timeLine.m_currentAgeValue = ParamsTerm("AgeValue", timeLineTransform, "Store/CurrentAge");
        // The age label belongs to the timeline but is also handed to the time-and-cash script, so
        // both write the same text.
        timeAndCashScript.currentAgeTextGui = timeLine.m_currentAgeValue;
        Slider slider = Kit.Node<Slider>("Timeline", timeLineTransform);
        slider.wholeNumbers = true;
        // The value the scene saved; TimeLineController.Start sets it to 0, which fills the preview.
        slider.value = 1;
        slider.onValueChanged.AddListener(timeLine.OnSliderValueChanged);
        timeLine.m_slider = slider;
        timeLine.m_sliderValue = Kit.Text("SliderValue", timeLineTransform);
        timeLine.m_bankAccount = bankAccount;
        timeLine.m_bankAccountPopup = bankAccountPopup;
        timeLine.m_playButton = play.gameObject;
        Button work = Kit.Button("Work", timeLineTransform, timeLine.ValidateChange);
        timeLine.m_workButton = work.gameObject;
        timeLine.m_workButtonText = ParamsTerm("WorkLabel", work.transform, "Store/WorkYears");
        // Each lambda captures this timeLine and passes a fixed step of +1 or -1; with
        // wholeNumbers on, the slider only holds integers.
        Button plusOne = Kit.Button("PlusOne", timeLineTransform, () => timeLine.AddValueToSlider(1));
        Kit.Text("PlusOneLabel", plusOne.transform, "+1");
        timeLine.m_workPlusOneButton = plusOne.gameObject;
        Button minusOne = Kit.Button("MinusOne", timeLineTransform, () => timeLine.AddValueToSlider(-1));
        Kit.Text("MinusOneLabel", minusOne.transform, "-1");
        timeLine.m_workMinusOneButton = minusOne.gameObject;
        timeLine.m_arrowRight = Kit.Node("ArrowRight", timeLineTransform);
        // The year buttons also refresh the timeline: its maximum, the preview cash and the prices.
        foreach (Button years in new[] { plusOneYear, plusTenYears })
        {
            // Start is called here as an ordinary method, so it runs again on every click, not
            // only when the scene starts. OnSliderValueChanged(0) then recomputes as if the slider
            // stood at 0.
            years.onClick.AddListener(timeLine.Start);
            years.onClick.AddListener(() => timeLine.OnSliderValueChanged(0));
        }

        // Shop list, filled at Start from the prefabs
        ListItemsPanelScript shopList = Kit.Node<ListItemsPanelScript>("ShopList", root);
        // The list and the timeline point at each other. The list holds the time-and-cash
        // GameObject, not its script.
        timeLine.ListItemsPanel = shopList;
        shopList.TimeAndCashPanel = timeAndCash;
        shopList.TimeLinePanel = timeLine;
        // EngineHost.Prefab takes a builder for the prefab's content. BuildShopItem adds the shop
        // row's parts, while the blank prefab's builder adds nothing.
        GameObject shopItemPrefab = EngineHost.Prefab("ShopItem", BuildShopItem);
        Kit.Set(shopList, "BonusPrefab", shopItemPrefab.GetComponent<ShopItem>());
        Kit.Set(shopList, "BlankBonusPrefab", EngineHost.Prefab("Blank", p_blank => { }));

        // Item description
        GameObject description = Kit.Node("ItemDescription", root);
        description.AddComponent<Animator>();
        description.AddComponent<AudioSource>();
        description.AddComponent<AudioSource>();
        ItemDescriptionPanelScript descriptionScript = description.AddComponent<ItemDescriptionPanelScript>();
        // The description panel is reachable from the list, and it points back at the list, the
        // timeline and the cash Animator.
        shopList.ItemDescriptionPanel = descriptionScript;
        Transform descriptionTransform = description.transform;
        descriptionScript.BuyButtonTextColor = Color.white;
        // Opaque mid grey (alpha 1), used in place of white while the buy button is disabled.
        descriptionScript.BuyButtonDisabledTextColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        descriptionScript.TimeAndCashPanel = timeAndCashAnimator;
        descriptionScript.TimeLinePanel = timeLine;
        descriptionScript.ListItemsPanel = shopList;
        descriptionScript.itemPicture = Kit.Node<Image>("ItemPicture", descriptionTransform);
        descriptionScript.itemTitle = EmptyTerm("ItemTitle", descriptionTransform);
        descriptionScript.itemEffect = EmptyTerm("ItemEffect", descriptionTransform);
        descriptionScript.itemDescription = EmptyTerm("ItemDescription", descriptionTransform);
        descriptionScript.itemPrice = Kit.Text("ItemPrice", descriptionTransform);
        descriptionScript.bankAccountValueTextGui = bankAccount;
        // Hidden until an item is picked: BuyItem needs a selected item.
        descriptionScript.buyButton = Kit.Button("Buy", descriptionTransform, descriptionScript.BuyItem, false);
        descriptionScript.buyButtonText = Kit.Term("BuyLabel", descriptionScript.buyButton.transform, "Store/Buy").GetComponent<TextMeshProUGUI>();
        Button back = Kit.Button("Back", descriptionTransform, descriptionScript.GoBack);
        Kit.Term("BackLabel", back.transform, "Store/Back");
    }

    private static void BuildShopItem(GameObject p_item)
    {
        ShopItem item = p_item.AddComponent<ShopItem>();
        // The whole row is the click target. Its Button calls selectBonus on the ShopItem added
        // just above, so that component must exist before this line.
        p_item.AddComponent<Button>().onClick.AddListener(item.selectBonus);
        p_item.AddComponent<AudioSource>();
        Kit.Set(item, "ItemPicture", Kit.Node<Image>("Picture", p_item.transform));
        Kit.Set(item, "ItemPrice", Kit.Text("Price", p_item.transform));
        Kit.Set(item, "ItemChecked", Kit.Node<Image>("Checked", p_item.transform));
        // Unlike the other Kit.Set calls, these store plain colors rather than child components.
        Kit.Set(item, "green", Color.green);
        Kit.Set(item, "red", Color.red);
    }

    /// <summary>
    /// Adds a LocalizationParamsManager beside the term's text so that callers can fill named
    /// parameters. It returns the manager, not the text.
    /// </summary>
    private static LocalizationParamsManager ParamsTerm(string p_name, Transform p_parent, string p_term)
    {
        return Kit.Term(p_name, p_parent, p_term).gameObject.AddComponent<LocalizationParamsManager>();
    }

    /// <summary>
    /// A Localize with no term leaves its text untouched, so these texts stay blank until the
    /// description script sets a term.
    /// </summary>
    private static Localize EmptyTerm(string p_name, Transform p_parent)
    {
        return Kit.Text(p_name, p_parent).gameObject.AddComponent<Localize>();
    }
}
