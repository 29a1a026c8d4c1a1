/*
 * Menu button handlers: BPlay loads the scene named in Cena, and BExit quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Manager : MonoBehaviour
{
    [SerializeField] private string Cena;

    public void BPlay()
    {

        SceneManager.LoadScene(Cena);
    }

    public void BExit()
    {
        Debug.Log("Exit Game");
        Application.Quit();
    }
}
