using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Contains And Manages The Game's Texts And Panels.
/// </summary>
public class UIManager : MonoBehaviour
{
    static UIManager _Instance; //< Singelton Reference >//
    public static UIManager Instance { get { return _Instance; } }

    [Header("<-----Texts---->")]
    public TextMeshProUGUI TimerTxt;
    public TextMeshProUGUI Pricetxt;
    public TextMeshProUGUI ActivityCompleteCashTxt;

    [Header("<-----Controls---->")]
    public CanvasGroup Controls;
    public Sprite[] ActionButtonSprite;

    [Header("<-----Panels---->")]
    public GameObject ActivityCompletePanel;
    public GameObject MessagePanel;
    public TextMeshProUGUI MessageTxt;
    public Button OkButton;
    public Button CancelButton;

    //Private Members.
    SaveManager saveManager;
    GameManager gameManager;

    //Awake Is Called When Object Instantiate For The First Time 
    void Awake()
    {
        if (!_Instance) _Instance = this;
    }

    //Called at the Start of Script Execution.Initialize references.
    public void Init()
    {
        saveManager = SaveManager.Instance;
        gameManager = GameManager.Instance;
    }

    /// <summary>
    /// Pays the activity's cash and shows it; DoubleCash pays the same amount once more.
    /// </summary>
    public void ActivityComplete(int cash)
    {
        ActivityCompletePanel.SetActive(true);
        ActivityCompleteCashTxt.text = "$" + cash;
        saveManager.AddCash(cash);
        gameManager.DoubleXCash = cash;
    }

    /// <summary>
    /// A notice (single) shows OK alone; a question shows Cancel too. OK hides the panel before the
    /// action runs, so a message that the action raises stays up.
    /// </summary>
    public void Msg(string msg, Color color, bool single, UnityAction action = null)
    {
        MessagePanel.SetActive(true);
        MessageTxt.text = msg;
        MessageTxt.color = color;
        CancelButton.gameObject.SetActive(!single);
        OkButton.onClick.RemoveAllListeners();
        OkButton.onClick.AddListener(() =>
        {
            MessagePanel.SetActive(false);
            action?.Invoke();
        });
    }
}
