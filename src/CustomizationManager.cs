/*
 * Singleton that builds and opens the customization screen for each body part. Init, called by
 * GameManager, loads every item's purchase and equip state first, and only then creates one button
 * per item in the part's scroll view, bracketed by spacer objects. Customization opens the panel
 * for one part, filters the buttons by the purchased flag, previews the equipped item and asks
 * CameraManager to focus on the part's FocusPoint. StopCustomization reapplies the saved equips
 * and releases the camera.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Contains And Manages Customization Screens.
/// </summary>
public class CustomizationManager : MonoBehaviour
{
    static CustomizationManager _Instance; //< Singelton Reference >//
    public static CustomizationManager Instance { get { return _Instance; } }

    /// <summary>
    /// Stored so CustomizableItem.Equip can redraw the panel in the same mode.
    /// </summary>
    public bool Purchasing;
    public TextMeshProUGUI HeadingText;
    public GameObject CustomizePanel;
    public ParticleSystem Buff;
    public GameObject SpacePrefab;
    public Button ButtonPrefab;
    public Button ShopActionButton;

    public CustomizationTrigger[] DefaultTriggers;
    public Customizable[] Bodyparts;

    CameraManager cameramanager;

    //Awake Is Called When Object Instantiate For The First Time 
    void Awake()
    {
        //Singeltons.
        if (!_Instance)
            _Instance = this;
    }

    //Called at the Start of Script Execution.Initialize.
    public void Init()
    {
        GetReferences();
        // State is checked before any button exists, so Purchased called for default items skips
        // its UI work.
        PurchasedAndEquip();
        InitializedCustomizable();
    }

    //-->Set Refrences.

    void GetReferences()
    {
        cameramanager = CameraManager.Instance;
    }

    void PurchasedAndEquip()
    {
        for (int i = 0; i < Bodyparts.Length; i++)
        {
            for (int j = 0; j < Bodyparts[i].ItemsContainers.transform.childCount; j++)
            {
                CustomizableItem c = Bodyparts[i].ItemsContainers.transform.GetChild(j).GetComponent<CustomizableItem>();
                // Each child of ItemsContainers must carry CustomizableItem, or these calls throw.
                c.Init();
                c.CheckPurchased();
                c.CheckEquip();
            }
        }
    }

    void InitializedCustomizable()
    {
        for (int i = 0; i < Bodyparts.Length; i++)
        {
            for (int j = 0; j < Bodyparts[i].ItemsContainers.transform.childCount; j++)
            {
                // A spacer goes before the first button and after the last, so 3 items give
                // spacer, 3 buttons, spacer; an empty container gets no spacers.
                if (j == 0)
                    Instantiate(SpacePrefab, Bodyparts[i].ScrollContianers.content.transform);

                Button Bs = Instantiate(ButtonPrefab, Bodyparts[i].ScrollContianers.content.transform);
                // The part's itemButtons is overwritten each pass and ends as the last item's
                // button; each item keeps its own button.
                Bodyparts[i].itemButtons = Bs;
                Image BtnImg = Bs.GetComponent<Image>();
                CustomizableItem Cs = Bodyparts[i].ItemsContainers.transform.GetChild(j).GetComponent<CustomizableItem>();

                if (Cs.ItemImage)
                    BtnImg.sprite = Cs.ItemImage;
                Cs.itemButtons = Bodyparts[i].itemButtons;
                // Clicking a button previews its item through Show.
                Bs.onClick.AddListener(Cs.Show);

                if (j == Bodyparts[i].ItemsContainers.transform.childCount - 1)
                    Instantiate(SpacePrefab, Bodyparts[i].ScrollContianers.content.transform);
            }
        }
    }

    /// <summary>
    /// BodyPart indexes Bodyparts and must be in range; CustomizableItem.Equip passes its ItemType
    /// here.
    /// </summary>
    public void Customization(int BodyPart, bool purchased)
    {
        Purchasing = purchased;
        CustomizePanel.SetActive(true);
        ShopActionButton.gameObject.SetActive(false);

        for (int i = 0; i < DefaultTriggers.Length; i++)
        {
            DefaultTriggers[i].Purchased = purchased;
        }

        for (int i = 0; i < Bodyparts.Length; i++)
        {
            Bodyparts[i].ScrollContianers.gameObject.SetActive(false);
            for (int j = 0; j < Bodyparts[i].ItemsContainers.transform.childCount; j++)
            {
                CustomizableItem Cs = Bodyparts[i].ItemsContainers.transform.GetChild(j).GetComponent<CustomizableItem>();
                // In purchased mode only owned items show, and the equipped one is previewed and
                // moved just after the leading spacer; otherwise all items show, with their
                // button's first child visible only when not owned.
                if (purchased)
                {
                    if (Cs.isPurchased)
                    {
                        Cs.itemButtons.gameObject.SetActive(true);
                        if (Cs.isEquip)
                        {
                            Cs.Show();
                            Cs.itemButtons.transform.SetSiblingIndex(1);
                        }
                    }
                    else
                    {
                        Cs.itemButtons.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (Cs.isPurchased)
                        Cs.itemButtons.transform.GetChild(0).gameObject.SetActive(false);
                    else
                        Cs.itemButtons.transform.GetChild(0).gameObject.SetActive(true);

                    if (Cs.isEquip)
                    {
                        Cs.Show();
                        Cs.itemButtons.transform.SetSiblingIndex(1);
                    }
                    Cs.itemButtons.gameObject.SetActive(true);
                }

            }
        }

        // Focuses with move speed 5 and rotation speed 3; every part's scroll view was hidden
        // above, so only this part's view is visible.
        cameramanager.FocusThis(true, Bodyparts[BodyPart].FocusPoint, 5, 3);
        Bodyparts[BodyPart].ScrollContianers.gameObject.SetActive(true);
        Bodyparts[BodyPart].ScrollContianers.content.anchoredPosition = new Vector3(50000, 0, 0);
        HeadingText.text = Bodyparts[BodyPart].CustomizableName;
        // Optional per-part hook configured in the inspector.
        Bodyparts[BodyPart].OnSelectEvent?.Invoke();
    }

    public void StopCustomization()
    {
        for (int i = 0; i < Bodyparts.Length; i++)
        {
            for (int j = 0; j < Bodyparts[i].ItemsContainers.transform.childCount; j++)
            {
                CustomizableItem Cs = Bodyparts[i].ItemsContainers.transform.GetChild(j).GetComponent<CustomizableItem>();
                // The item whose index is saved runs Equip(false), which hides all its siblings,
                // so an unequipped preview is hidden again.
                Cs.CheckEquip();
            }
        }
        CustomizePanel.SetActive(false);
        cameramanager.FocusThis(false, null);
    }

}

/// <summary>
/// Inspector data for one body part: items are the children of ItemsContainers, their buttons go in
/// ScrollContianers, and FocusPoint is the camera target.
/// </summary>
[Serializable]
public class Customizable
{
    public string CustomizableName;
    public Transform FocusPoint;
    public Transform ItemsContainers;
    public ScrollRect ScrollContianers;
    public UnityEvent OnSelectEvent;
    [HideInInspector]
    public Button itemButtons;
}
