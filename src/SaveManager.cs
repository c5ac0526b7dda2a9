using TMPro;
using UnityEngine;

/// <summary>
/// Manages Saving Data.
/// </summary>
public class SaveManager : MonoBehaviour
{
    static SaveManager _Instance; //< Singelton Reference >//
    public static SaveManager Instance { get { return _Instance; } }

    public TextMeshProUGUI[] Cashtxt;

    //-->Based On Int

    public int Activity
    {
        // A missing "Activity" key reads as 0.
        get { return PlayerPrefs.GetInt("Activity"); }
        set { PlayerPrefs.SetInt("Activity", value); }
    }

    public int Cash
    {
        get { return PlayerPrefs.GetInt("Cash"); }
        // The setter adds the assigned value to the stored cash rather than replacing it, so "Cash
        // = -Cost" deducts and "Cash = 50" adds 50; with 200 stored, assigning -100 leaves 100.
        set { PlayerPrefs.SetInt("Cash", Cash + value); UpdateCashText(); }
    }

    //Awake Is Called When Object Instantiate For The First Time 
    void Awake()
    {
        //Singeltons
        if (!_Instance)
            _Instance = this;
    }

    //Called at the Start of Script Execution.Initialize.
    public void Init()
    {
        UpdateCashText();
    }

    void UpdateCashText()
    {
        // With an empty array nothing is updated and no error is raised.
        if (Cashtxt.Length > 0)
        {
            for (int i = 0; i < Cashtxt.Length; i++)
            {
                Cashtxt[i].text = "$" + Cash.ToString();
            }
        }
    }

    public void AddCash(int cash)
    {
        Cash = cash;
    }

    public void deductCash(int money)
    {
        Cash = -money;
    }

    /// <summary>
    /// Shows the red "Not Enough Cash" message as a side effect whenever it returns false; a cost
    /// equal to the balance passes.
    /// </summary>
    public bool HaveCash(int cost)
    {
        if (Cash < cost)
        {
            UIManager.Instance.Msg("Not Enough Cash", Color.red, true);
            return false;
        }
        return true;
    }

}
