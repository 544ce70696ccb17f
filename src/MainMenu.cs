using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scenes are loaded by build index, so these buttons depend on the Build Settings order. The three
/// string fields are not read here.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public string startLevel;
    public string loadGame;
    public string gameOptions;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    // The values assigned by each button to change scenes and quit the game
    public void NewGame()
    {
        SceneManager.LoadScene(1);
    }

    public void LoadGame()
    {
        SceneManager.LoadScene(9);
    }

    public void GameOptions()
    {
        SceneManager.LoadScene(8);
    }

    public void Quit()
    {
        Debug.Log("You Quit");
        Application.Quit();
    }

    public void mMenu()
    {
        SceneManager.LoadScene(0);
    }
}
