using UnityEngine;
using UnityEngine.SceneManagement;

public class manager : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void playClick()
    {
        // Loads build index 1 asynchronously, so the menu keeps running during the load.
        SceneManager.LoadSceneAsync(1);
    }

    public void quitClick()
    {
        Application.Quit();
    }
}
