/*
 * One shop entry for a body part; its purchase state lives in PlayerPrefs under a key built from
 * ItemType and the object name, and its equip state under a per-type key holding its sibling
 * index. CustomizationManager calls Init, CheckPurchased and CheckEquip at startup, then assigns
 * itemButtons and routes that button to Show. Show sets up the shared ShopActionButton to buy or
 * equip. Buying asks for confirmation, charges SaveManager in Purchased and turns the action
 * button into Equip. Equip hides every sibling, stores its index and can ask CustomizationManager
 * to redraw the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Contains Info About Every Customization Item.
/// </summary>
public class CustomizableItem : MonoBehaviour
{
    /// <summary>
    /// Default items count as owned and are equipped when no equip key exists yet; DefaultPurchased
    /// only counts as owned.
    /// </summary>
    public bool Default, DefaultPurchased;
    public bool isEquip { get; private set; }
    public bool isPurchased { get; private set; }
    public int Cost = 100;
    public Sprite ItemImage;
    public CustomizableThings ItemType;
    [HideInInspector]
    public Button itemButtons;
    CustomizationManager Cmanager;
    UIManager UiManager;
    SaveManager saveManager;

    [Header("BlendShapes")]
    public SkinnedMeshRenderer MainBody;
    /// <summary>
    /// Weight for blend shape 0 of MainBody, applied each time this item is enabled.
    /// </summary>
    public float Weight;

    private void OnEnable()
    {
        SetBodyWeight(Weight);
    }

    //Initlization.
    public void Init()
    {
        Cmanager = CustomizationManager.Instance;
        UiManager = UIManager.Instance;
        saveManager = SaveManager.Instance;
    }

    #region Methods.
    //Check If The Item Is Purchased
    public void CheckPurchased()
    {
        // At startup itemButtons is still unset, so Purchased records ownership and stops before
        // its UI steps.
        if (Default || DefaultPurchased)
        {
            Purchased(); return;
        }
        //-->Based On Int
        if (PlayerPrefs.GetInt("Purchased " + ItemType.ToString() + gameObject.name) == 1) isPurchased = true;
        else isPurchased = false;
    }

    //Check If The Item Is Equiped
    public void CheckEquip()
    {
        // The equip key holds a sibling index per ItemType. A Default item equips only when no key
        // exists; a non-default item with no key keeps its current isEquip.
        if (Default && !PlayerPrefs.HasKey("Equip " + ItemType.ToString()))
            Equip(false);
        else if (PlayerPrefs.HasKey("Equip " + ItemType.ToString()))
        {
            //-->Based On Int

            if (PlayerPrefs.GetInt("Equip " + ItemType.ToString()) == ChildIndex())
            {
                Equip(false);
            }
            else { isEquip = false; }
        }
    }

    //Confirm Your Purchase.
    void ConfirmPurchase()
    {
        // Hands Purchased to UiManager.Msg as the action for this message, so the purchase runs
        // through the message.
        UiManager.Msg("Are You Sure..??", Color.white, false, Purchased);
    }

    //Purchase The Item.
    public void Purchased()
    {
        if (Default || DefaultPurchased)
        {
            PlayerPrefs.SetInt("Purchased " + ItemType.ToString() + gameObject.name, 1);
            isPurchased = true;
        }
        else if (saveManager.HaveCash(Cost))
        {
            //-->Based On Int

            saveManager.Cash = -Cost;
            // The line above subtracts Cost, because SaveManager's Cash setter adds the assigned
            // value to the stored total: with 500 cash and Cost 100, assigning -100 leaves 400.
            PlayerPrefs.SetInt("Purchased " + ItemType.ToString() + gameObject.name, 1);
            isPurchased = true;
        }
        else return;

        // Without a button the UI changes, the analytics call and the auto-equip below are all
        // skipped.
        if (!itemButtons) return;
        // Index 1 places the button right after the leading spacer; its first child is hidden once
        // owned.
        itemButtons.transform.SetSiblingIndex(1);
        itemButtons.transform.GetChild(0).gameObject.SetActive(false);
        itemButtons.GetComponentInParent<ScrollRect>().content.anchoredPosition = new Vector3(50000, 0, 0);
        Cmanager.ShopActionButton.GetComponent<Image>().color = Color.white;
        Cmanager.ShopActionButton.GetComponentInChildren<TextMeshProUGUI>().text = "Equip";
        // ShopActionButton is shared by every item, so old listeners are cleared before Equip is
        // wired.
        Cmanager.ShopActionButton.onClick.RemoveAllListeners();
        Cmanager.ShopActionButton.onClick.AddListener(() =>
        {
            Equip(true);
        });
        UiManager.Pricetxt.text = "owned";

        if (!Default)
            GameManager.Instance.GoogleAnalytic(gameObject.name + " Item Purchased");
        // Head items are equipped as soon as they are bought.
        if (ItemType == CustomizableThings.Head)
            Equip(true);
    }


    //Equip The Current Purchased Item.
    public void Equip(bool Refresh)
    {
        //-->Based On Int

        PlayerPrefs.SetInt("Equip " + ItemType.ToString(), ChildIndex());
        // Every sibling is unequipped and hidden, then this one is shown, so one item per
        // container stays active.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            transform.parent.GetChild(i).GetComponent<CustomizableItem>().isEquip = false;
            transform.parent.GetChild(i).gameObject.SetActive(false);
        }

        gameObject.SetActive(true);
        isEquip = true;

        // For Head items, equipping clears the purchase of every other non-default head, both
        // saved and in memory, so only this head and default heads stay owned.
        if (ItemType == CustomizableThings.Head)
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                CustomizableItem c = transform.parent.GetChild(i).GetComponent<CustomizableItem>();
                if (c != this && !c.Default)
                {
                    PlayerPrefs.SetInt("Purchased " + c.ItemType.ToString() + c.gameObject.name, 0);
                    c.isPurchased = false;
                }
            }

        // (int)ItemType is used as the Bodyparts index, so the enum order must match that array;
        // startup and CheckEquip pass false to avoid opening the panel.
        if (Refresh)
            Cmanager.Customization((int)ItemType, Cmanager.Purchasing);
    }

    void SetBodyWeight(float w)
    {
        if (MainBody)
            MainBody.SetBlendShapeWeight(0, w);
    }

    //Show If You Have To Buy Or Equip Or Nothing If Its Equiped.
    public void Show()
    {
        // Previews this item: all siblings are hidden and their buttons enabled, then only this
        // item's button is disabled.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            transform.parent.GetChild(i).gameObject.SetActive(false);
            transform.parent.GetChild(i).GetComponent<CustomizableItem>().itemButtons.interactable = true;
        }
        itemButtons.interactable = false;

        gameObject.SetActive(true);
        Cmanager.ShopActionButton.gameObject.SetActive(true);
        Cmanager.ShopActionButton.onClick.RemoveAllListeners();

        // Not owned shows a red Buy with the price; owned and equipped disables the action button
        // and returns before the particle effect; owned and unequipped offers Equip.
        if (!isPurchased)
        {
            Cmanager.ShopActionButton.interactable = true;
            Cmanager.ShopActionButton.GetComponent<Image>().color = Color.red;
            Cmanager.ShopActionButton.GetComponentInChildren<TextMeshProUGUI>().text = "Buy";
            Cmanager.ShopActionButton.onClick.AddListener(ConfirmPurchase);
            UiManager.Pricetxt.text = "$" + Cost.ToString();
        }
        else
        {
            if (isEquip)
            {
                Cmanager.ShopActionButton.interactable = false;
                Cmanager.ShopActionButton.GetComponent<Image>().color = Color.white;
                Cmanager.ShopActionButton.GetComponentInChildren<TextMeshProUGUI>().text = "Equiped";
                UiManager.Pricetxt.text = "owned";
                return;
            }
            else
            {
                Cmanager.ShopActionButton.interactable = true;
                Cmanager.ShopActionButton.GetComponent<Image>().color = Color.white;
                Cmanager.ShopActionButton.GetComponentInChildren<TextMeshProUGUI>().text = "Equip";
                Cmanager.ShopActionButton.onClick.AddListener(() =>
                {
                    Equip(true);
                });
                UiManager.Pricetxt.text = "owned";
            }
        }
        Cmanager.Buff.Play();
    }

    //-->Based On Int

    int ChildIndex()
    {
        // The sibling index serves as the equip key; if not found it returns 0, the same as the
        // first child.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (transform.parent.GetChild(i).gameObject == gameObject) return i;
        }
        return 0;
    }
    #endregion
}
