/*
 * Button handler that loads the scene whose name it is passed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RitornoMenu : MonoBehaviour
{
    public void RitornoAlMenu(string AvvioMenu)
    {
        SceneManager.LoadScene(AvvioMenu);
    }
}
