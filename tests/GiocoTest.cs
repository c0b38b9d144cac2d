// One short test for each thing the game does, through the scenes that example/ builds, then the rules they rest on.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so the field initialiser loads a fresh level every
/// time; parallel runs are off because the scene, input and HUD are static.
/// </summary>
public class GiocoTest
{
    readonly GameObject harry = Carica(Scena.Livello);
    Rigidbody2D corpo => harry.GetComponent<Rigidbody2D>();
    Animator animator => harry.GetComponent<Animator>();
    string suono => harry.GetComponent<AudioSource>().clip.name;
    float x => harry.transform.position.x;

    static GameObject Carica(string scena)
    {
        SceneManager.sceneLoaded = Scena.Costruisci;
        SceneManager.LoadScene(scena);
        // One frame runs every Start, so the HUD and the scripts' first values exist before any
        // assertion.
        Frame();
        return GameObject.Find(scena == Scena.Livello ? "Pitfall Harry" : "Pulsanti");
    }

    static void Frame(int frame = 1, params KeyCode[] tasti)
    {
        Input.held = tasti;
        for (int i = 0; i < frame; i++)
            Application.RunFrame();
    }

    /// <summary>
    /// Puts Harry at the height where his box rests on the ground, then runs one frame so the
    /// physics step sends the trigger messages for the new place.
    /// </summary>
    void Vai(float x)
    {
        harry.transform.position = new Vector3(x, 0.165f, 0);
        Frame();
    }

    void VaiDalBloccatore() => Vai(GameObject.Find("Bloccatore").transform.position.x);

    [Fact]
    public void Pulsanti_del_menu_e_del_game_over()
    {
        Carica("Menu").GetComponent<AvviaGioco>().AvvioGioco(Scena.Livello);
        Assert.Equal(Scena.Livello, SceneManager.activeSceneName);
        var uscito = false;
        Application.quitting += () => uscito = true;
        Carica("Menu").GetComponent<AvviaGioco>().EsciGioco(Scena.Livello);
        Assert.True(uscito);
        Carica("GameOver RIP").GetComponent<RitornoMenu>().RitornoAlMenu("Menu");
        Assert.Equal("Menu", SceneManager.activeSceneName);
    }

    [Fact]
    public void Cammina_si_gira_e_la_camera_lo_segue()
    {
        Frame(1, KeyCode.LeftArrow);
        Assert.Equal((-3f, 3f, -1f), (corpo.velocity.x, animator.GetFloat("Velocita_Orizontale"), harry.transform.localScale.x));
        var camera = GameObject.Find("Camera").transform.position;
        Assert.Equal((-0.06f, -13f), (x - camera.x, camera.z));
        Frame(1, KeyCode.RightArrow);
        Assert.Equal((3f, 1f), (corpo.velocity.x, harry.transform.localScale.x));
        Frame();
        Assert.Equal(0, animator.GetFloat("Velocita_Orizontale"));
    }

    [Fact]
    public void Salta_solo_da_terra_e_ricade()
    {
        Frame(1, KeyCode.Space);
        Assert.Equal("Salto", suono);
        // Setting held again makes Space a fresh press in the first of these frames, one frame
        // after the jump.
        Frame(2, KeyCode.Space);
        Assert.InRange(corpo.velocity.y, 3.5f, 3.7f);
        // Sixty frames of 0.02 s give 1.2 s to come down; y is rounded because the landing snap
        // adds float steps, and 0.165 is the resting height the scene sets.
        Frame(60);
        Assert.Equal((0f, 0.165f), (corpo.velocity.y, MathF.Round(harry.transform.position.y, 3)));
    }

    [Fact]
    public void Escape_torna_al_menu()
    {
        Frame(1, KeyCode.Escape);
        Assert.Equal("Menu", SceneManager.activeSceneName);
    }

    [Fact]
    public void HUD()
    {
        Assert.Equal(["Monete D'Oro: 4000", "Chiavi: 0/10"], GUI.boxes);
        // The font name is that of the file Resources.Load finds under Assets/Resources in the
        // test output, so that file must be copied there.
        Assert.Equal(("Commodore64Fonts", 20), (GUI.skin.font.name, GUI.skin.box.fontSize));
    }

    [Fact]
    public void Scala()
    {
        Vai(5);
        Assert.Equal(0, corpo.gravityScale);
        Frame(10, KeyCode.UpArrow);
        Assert.Equal((1f, true), (corpo.velocity.y, animator.GetBool("SullaScala")));
        Frame(1, KeyCode.DownArrow);
        Assert.Equal((-1f, true), (corpo.velocity.y, animator.GetBool("SullaScala")));
        Frame();
        Assert.Equal((0f, false), (corpo.velocity.y, animator.GetBool("SullaScala")));
        Frame(1, KeyCode.UpArrow);
        // The ladder spans x 4.8 to 5.2 and Harry's box at x 7 spans 6.88 to 7.12, so this frame
        // brings the trigger exit.
        Vai(7);
        Assert.Equal((1f, false), (corpo.gravityScale, animator.GetBool("SullaScala")));
    }

    [Fact]
    public void Mare()
    {
        var box = harry.GetComponent<BoxCollider2D>();
        Vai(9.5f);
        Frame();
        Assert.Equal((0.18f, 0f, true, -0.075f), (box.size.y, box.offset.y, animator.GetBool("InAcqua"), corpo.gravityScale));
        Frame(20);
        Frame(30, KeyCode.DownArrow);
        Assert.Equal(0.1f, corpo.gravityScale);
        Frame();
        Assert.Equal(-0.1f, corpo.gravityScale);
        // The sea spans x 8 to 11; at x 12 Harry's box starts at 11.88, so he has left it.
        Vai(12);
        Assert.Equal((0.48f, 0.075f, false, 1f), (box.size.y, box.offset.y, animator.GetBool("InAcqua"), corpo.gravityScale));
    }

    [Fact]
    public void Check_point()
    {
        Vai(2);
        Assert.Equal("Check Point", suono);
        VaiDalBloccatore();
        Assert.Equal(2, x);
    }

    [Fact]
    public void Oro()
    {
        Vai(3);
        Assert.Null(GameObject.Find("Moneta"));
        // Cutting the 14 characters of "Monete D'Oro: " leaves the gold; the range means the coin
        // added 500 to 1500 to the starting 4000.
        Assert.InRange(int.Parse(GUI.boxes[0][14..]), 4500, 5500);
        Assert.Equal("Oro", suono);
    }

    [Fact]
    public void Nemico_toglie_oro_fino_al_game_over()
    {
        VaiDalBloccatore();
        Assert.InRange(int.Parse(GUI.boxes[0][14..]), 2500, 3500);
        // If every hit takes at least 500, as the first one must by the range above, eight hits
        // empty the 4000; the loop allows up to nine in all and stops as soon as the scene
        // changes.
        for (int colpi = 1; colpi < 9 && SceneManager.activeSceneName == Scena.Livello; colpi++)
        {
            Frame();
            VaiDalBloccatore();
        }
        Assert.Equal("GameOver RIP", SceneManager.activeSceneName);
    }

    [Fact]
    public void Chiave()
    {
        Vai(13);
        Assert.Equal(("Chiavi: 1/10", "Chiavi"), (GUI.boxes[1], suono));
        Assert.Equal(1, GameObject.Find("Casa").GetComponent<Animator>().GetInteger("Chiavi"));
        // Find returns the first key left in creation order; the one at x 13 was removed, so the
        // next is at 13.5.
        Assert.Equal(13.5f, GameObject.Find("Chiave").transform.position.x);
    }

    [Fact]
    public void Casa_solo_con_dieci_chiavi()
    {
        Vai(20);
        Assert.Equal(Scena.Livello, SceneManager.activeSceneName);
        Vai(12.5f);
        // At the walking speed of 3, Harry moves 0.06 a frame, 12 units over 200 frames, so from
        // 12.5 he passes all ten keys between 13 and 17.5 and reaches the house at 20.
        Frame(200, KeyCode.RightArrow);
        Assert.Equal("GameOver Fine Gioco", SceneManager.activeSceneName);
    }

    [Fact]
    public void Bloccatore_insegue_e_si_gira()
    {
        var bloccatore = GameObject.Find("Bloccatore");
        var corpoBloccatore = bloccatore.GetComponent<Rigidbody2D>();
        Assert.True(corpoBloccatore.mass is > 1 and < 2);
        Assert.Equal((1f, 0.6f), (corpoBloccatore.velocity.x, bloccatore.transform.localScale.x));
        // Putting Harry at -40, left of the Bloccatore at -30, makes it turn and head left.
        Vai(-40);
        Frame();
        Assert.Equal((-1f, -0.6f), (corpoBloccatore.velocity.x, bloccatore.transform.localScale.x));
    }

    [Fact]
    public void Distruttore_va_e_torna()
    {
        var distruttore = GameObject.Find("Distruttore").GetComponent<DistruttoreManage>();
        Assert.InRange(distruttore.PercorsoMAX_X, 1.5f, 3.5f);
        (distruttore.PercorsoMAX_X, distruttore.VelocitaX, distruttore.AltezzaMAX_Y, distruttore.VelocitaY) = (1, 1, 0.5f, 1);
        Frame(30);
        Assert.Equal((1f, -1f), (distruttore.VelocitaX, distruttore.VelocitaY));
        Frame(30);
        Assert.Equal((-1f, 1f, -1f), (distruttore.VelocitaX, distruttore.VelocitaY, distruttore.transform.localScale.x));
        Frame(60);
        Assert.Equal((1f, 1f), (distruttore.VelocitaX, distruttore.transform.localScale.x));
    }

    [Fact]
    public void Rospo_sale_e_scende()
    {
        var automatico = GameObject.Find("Rospo").GetComponent<RospoManage>();
        Assert.Equal((-1f, true), (automatico.transform.localScale.x, automatico.AltezzaMAX is >= 0.5f and <= 1));
        // A second frog built by hand gets fixed values in place of the scene one's random height.
        var rospo = new GameObject("R");
        rospo.AddComponent<Animator>();
        rospo.transform.localScale = new Vector3(-1, 1, 1);
        var manage = rospo.AddComponent<RospoManage>();
        (manage.AltezzaMAX, manage.VelocitaY, manage.Verso) = (0.5f, 1, true);
        Frame(10);
        Assert.Equal((1f, 0.18f), (rospo.transform.localScale.x, MathF.Round(rospo.GetComponent<Animator>().GetFloat("Altezza"), 3)));
        Frame(20);
        Assert.Equal(-1, manage.VelocitaY);
        Frame(30);
        Assert.Equal(1, manage.VelocitaY);
    }
}
