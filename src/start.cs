/*
 * Menu button handlers that load scenes 0, 1 or 2 by build index, or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class start : MonoBehaviour
{
    public void Button()
    {
        SceneManager.LoadScene(1);
    }

    public void tuichu()
    {
        Application.Quit();
    }
    public void shuoming()
    {
        SceneManager.LoadScene(2);
    }
    public void fanhui()
    {
        SceneManager.LoadScene(0);
    }
}
