using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InternetChecker : MonoBehaviour
{
    public GameObject panel;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the panel shows while no network is reachable and hides once one
        // is.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            panel.SetActive(true);

        }
        else
        {
            panel.SetActive(false);

        }
    }
    public void quit()
    {
        Application.Quit();
    }
}
