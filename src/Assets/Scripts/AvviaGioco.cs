/*
 * Button handlers that load the scene named by the argument or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AvviaGioco : MonoBehaviour
{
    public void AvvioGioco(string AvvioLivello)
    {
        SceneManager.LoadScene(AvvioLivello);
    }
    
    public void EsciGioco(string AvvioLivello)
    {
        Application.Quit();
    }

}
