// The host, Unity's part: builds each scene that the scripts load and runs frames with the typed keys.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

bool fine = false;
// Application.Quit only raises quitting and returns, so the loop reads this flag after each
// command and stops before that line's frames run.
Application.quitting += () => fine = true;
// Assigned before the first load so that the Menu scene already has its objects when LoadScene
// returns.
SceneManager.sceneLoaded = Scena.Costruisci;
SceneManager.LoadScene("Menu");
Stampa();
for (string riga; (riga = Console.ReadLine()) != null;)
{
    // Looked up again on every line, since each scene load clears all objects and builds new ones.
    var pulsanti = GameObject.Find("Pulsanti");
    var menu = pulsanti?.GetComponent<AvviaGioco>();
    var gameOver = pulsanti?.GetComponent<RitornoMenu>();
    var parole = riga.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var frame = 1;
    KeyCode[] tasti = [];
    if (riga == "gioca" && menu != null)
        menu.AvvioGioco(Scena.Livello);
    else if (riga == "esci" && menu != null)
        menu.EsciGioco(Scena.Livello);
    else if (riga == "menu" && gameOver != null)
        gameOver.RitornoAlMenu("Menu");
    else
    {
        // A trailing number is the frame count: "RightArrow 10" holds RightArrow for ten frames,
        // and "20" alone runs twenty frames with no key held.
        if (parole.Length > 0 && int.TryParse(parole[^1], out var numero))
            (frame, parole) = (numero, parole[..^1]);
        var ignoti = parole.Where(p => !Enum.TryParse<KeyCode>(p, out _));
        if (ignoti.Any())
        {
            Console.WriteLine("Tasti sconosciuti: " + string.Join(" ", ignoti));
            // For a line with an unknown key, no frame runs and nothing is printed.
            continue;
        }
        tasti = parole.Select(Enum.Parse<KeyCode>).ToArray();
    }
    if (fine)
        break;
    Input.held = tasti;
    for (int i = 0; i < frame; i++)
        Application.RunFrame();
    Stampa();
}

void Stampa()
{
    Console.WriteLine(string.Join(" | ", GUI.boxes.Prepend("Scena: " + SceneManager.activeSceneName)));
    var harry = GameObject.Find("Pitfall Harry");
    if (harry != null)
        Console.WriteLine($"Harry: ({harry.transform.position.x:0.00}, {harry.transform.position.y:0.00})");
}
