// The host's scenes: what Unity's scenes hold, built when the scripts load them.
using UnityEngine;

public static class Scena
{
    public const string Livello = "Livello";

    /// <summary>
    /// Called by LoadScene after all objects are cleared; any name starting with GameOver gets the
    /// game-over button, and a name matching no case gives an empty scene.
    /// </summary>
    public static void Costruisci(string nome)
    {
        if (nome == "Menu")
            new GameObject("Pulsanti").AddComponent<AvviaGioco>();
        else if (nome.StartsWith("GameOver"))
            new GameObject("Pulsanti").AddComponent<RitornoMenu>();
        else if (nome == Livello)
            CostruisciLivello();
    }

    static void CostruisciLivello()
    {
        // The only solid box with no Rigidbody2D, so bodies land on it: centred at -0.5 with
        // height 1, its top is at y 0.
        Oggetto("Terreno", "Untagged", 0, -0.5f, 200, 1, false);
        var harry = Oggetto("Pitfall Harry", "Player", 0, 0.165f, 0.24f, 0.48f, false);
        // This offset puts the bottom of Harry's box at 0.165 + 0.075 - 0.48 / 2 = 0, so he starts
        // resting on the ground's top.
        harry.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.075f);
        harry.AddComponent<Rigidbody2D>();
        harry.AddComponent<Animator>();
        harry.AddComponent<AudioSource>();
        var manage = harry.AddComponent<PitfallHarryManage>();
        manage.CameraPH = new GameObject("Camera");
        manage._AudioSalto = new AudioClip { name = "Salto" };
        manage._AudioOro = new AudioClip { name = "Oro" };
        manage._AudioChekPoint = new AudioClip { name = "Check Point" };
        manage._AudioChiavi = new AudioClip { name = "Chiavi" };

        // The pickups, ladder, sea and house lie to the right of the start at x 0, and the tests
        // reach each one by placing Harry at these x values.
        Oggetto("Check Point", "Check Point", 2, 1, 0.2f, 2);
        Oggetto("Moneta", "Oro", 3, 0.3f, 0.3f, 0.3f);
        Oggetto("Scala", "Scala", 5, 2, 0.4f, 4);
        Oggetto("Mare", "Mare", 9.5f, 0.2f, 3, 0.4f);
        // Ten keys spaced 0.5 apart, from x 13 to 17.5.
        for (int i = 0; i < 10; i++)
            Oggetto("Chiave", "Chiave", 13 + i * 0.5f, 0.3f, 0.2f, 0.2f);
        var casa = Oggetto("Casa", "Casa", 20, 1, 2, 2);
        casa.AddComponent<Animator>();
        casa.AddComponent<CasaManage>();

        var distruttore = Oggetto("Distruttore", "Nemico", -6, 0.3f, 0.4f, 0.4f).AddComponent<DistruttoreManage>();
        distruttore.DatiAutomaticiX = distruttore.DatiAutomaticiY = true;
        var rospo = Oggetto("Rospo", "Nemico", -9, 0.3f, 0.4f, 0.4f);
        rospo.AddComponent<Animator>();
        rospo.AddComponent<RospoManage>().DatiAutomaticiY = true;
        // The enemies lie to the left; only this one has a Rigidbody2D, so gravity drops it from a
        // bottom of 0.1 onto the ground.
        var bloccatore = Oggetto("Bloccatore", "Nemico", -30, 0.3f, 0.4f, 0.4f);
        bloccatore.AddComponent<Rigidbody2D>();
        bloccatore.AddComponent<BloccatoreManage>().Inseguito = harry;
    }

    /// <summary>
    /// Boxes default to triggers, which the physics step never lands on, so only the ground and
    /// Harry are solid.
    /// </summary>
    static GameObject Oggetto(string nome, string tag, float x, float y, float larghezza, float altezza, bool trigger = true)
    {
        var oggetto = new GameObject(nome) { tag = tag };
        oggetto.transform.position = new Vector3(x, y, 0);
        var box = oggetto.AddComponent<BoxCollider2D>();
        (box.size, box.isTrigger) = (new Vector2(larghezza, altezza), trigger);
        return oggetto;
    }
}
