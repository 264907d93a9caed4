/*
 * Menu button handlers: one loads a scene by name, the other quits the application, which the
 * editor ignores.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartController : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void StartLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

    public void Close()
    {
        Application.Quit();
    }
}
