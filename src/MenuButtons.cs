/*
 * Button handlers that each load one scene by name, and every name must be a scene included in the
 * build.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButtons : MonoBehaviour
{
    public void ButtonTwoPlayerMatch()
    {
        SceneManager.LoadScene("Arena_Small");
    }

    public void ButtonOnePlayerFreeplay()
    {
        SceneManager.LoadScene("Arena_Small_Freeplay");
    }

    public void ButtonMainMenu()
    {
        SceneManager.LoadScene("Menu_Main");
    }

    public void ButtonCreditsMenu()
    {
        SceneManager.LoadScene("Menu_Credits");
    }
}
