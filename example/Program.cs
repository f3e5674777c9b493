// The host's part, in place of the Unity player: builds the scene objects that the scripts look up,
// runs the engine's loop, hands touches and button clicks to the scripts from typed commands, and
// prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reassigned on every scene build, so after a reload they point at the new objects, and any
/// reference taken earlier compares as null once its object is destroyed.
/// </summary>
public static class Sahne
{
    public static GM gm;
    public static Joystick joystick;
    public static GameObject gokYuzu, zemin;
    /// <summary>
    /// Set by the Application.quitting handler; Main's loop checks it before reading each next
    /// line, and the tests read it after a Cikis click.
    /// </summary>
    public static bool cikisIstendi;

    /// <summary>
    /// The only GM method names Komut will invoke by reflection; each must be a public instance
    /// method taking no parameters, since Invoke passes none.
    /// </summary>
    static readonly string[] butonlar = { "MenuEkraniAc", "Reset", "OyunuSifirla", "DilDegistir", "GoogleSkorGoster", "Cikis" };
    /// <summary>
    /// Cell tags and the single letter each prints on the board.
    /// </summary>
    static readonly Dictionary<string, string> harfler = new Dictionary<string, string>
    {
        { "Tas", "T" }, { "Satir", "S" }, { "TopBuyut", "B" }, { "TopKucult", "K" }, { "TopKazan", "Z" }, { "TopKotu", "O" },
    };

    /// <summary>
    /// Runs once per process, before Sahne's statics are first used, so the handler is attached
    /// once however many times the scene is rebuilt.
    /// </summary>
    static Sahne() => Application.quitting += () => cikisIstendi = true;

    static void Main()
    {
        // Also records the file that Save writes back to; a missing file leaves the prefs empty,
        // as on a first run.
        PlayerPrefs.Load("PlayerPrefs.txt");
        Baslat();
        Console.WriteLine(Ekran());
        string satir;
        // Stops on a quit request, end of input, or a line that trims to quit; the screen is
        // printed again after every command, valid or not.
        while (!cikisIstendi && (satir = Console.ReadLine()) != null && satir.Trim() != "quit")
        {
            Komut(satir);
            Console.WriteLine(Ekran());
        }
        // Prefs are written only here, after the loop ends.
        PlayerPrefs.Save();
    }

    public static void Baslat()
    {
        // The builder must be set before loading, because Engine.Load calls SceneBuilder with no
        // check after killing every object, clearing pending Invokes and forgetting which
        // behaviours woke.
        Engine.SceneBuilder = Kur;
        SceneManager.LoadScene(0);
    }

    /// <summary>Scene 0: only what the scripts look up or have wired, no art.</summary>
    static void Kur(int buildIndex)
    {
        // Behaviours wake in object creation order, so Dil, made first, has its words loaded
        // before any later object's Awake runs.
        new GameObject("Dil", typeof(Dil)) { tag = "Dil" };
        new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        new GameObject("SesButton", typeof(AudioSource)) { tag = "SesButton" };
        new GameObject("SesGameOver", typeof(AudioSource)) { tag = "SesGameOver" };
        // Eight rows tagged stn1 to stn8, seven cells each: cell j of row i sits at (j - 3, 9 -
        // i), so stn1 is at y 8, stn8 at y 1, and the columns run from x -3 to 3.
        for (int i = 1; i <= 8; i++)
        {
            GameObject satir = new GameObject("stn" + i) { tag = "stn" + i };
            for (int j = 0; j < 7; j++)
            {
                // The Renderer lets Physics.Raycast treat an active cell as a unit cube; inactive
                // cells are skipped by it and print as a dot.
                GameObject hucre = Cocuk(satir, "hucre" + j, typeof(Renderer));
                hucre.transform.position = new Vector3(j - 3, 9 - i);
                hucre.SetActive(false);
                // Child 0 of each cell, whose text Ekran shows for a Priket.
                Cocuk(hucre, "sayi", typeof(TextMesh));
            }
        }

        GameObject gmNesne = new GameObject("GM");
        Cocuk(gmNesne, "ses", typeof(AudioSource));
        gm = gmNesne.AddComponent<GM>();
        gm.dilText = Yazi("dil");
        gm.skorText = Yazi("skor");
        gm.rekorText = Yazi("rekor");
        gm.levelText = Yazi("level");
        gm.reklamSeyretText = Yazi("reklamSeyret");
        gm.tekrarOynaText = Yazi("tekrarOyna");
        // Twelve texts: Ekran shows the first six with the menu screen and the other six with the
        // sales screen.
        gm.dilDegistirTextler = Enumerable.Range(0, 12).Select(i => Yazi("dilDegistir" + i)).ToArray();
        gm.textMeshAtilanTopSayisi = new GameObject("atilanTopSayisi", typeof(TextMesh)).GetComponent<TextMesh>();
        gm.imgKarart = Gizli(new GameObject("imgKarart"));
        gm.gameOverEkrani = Gizli(new GameObject("gameOverEkrani"));
        // Child order matters: Ekran and the tests read rekor as child 1 and skor as child 2.
        Cocuk(gm.gameOverEkrani, "arka");
        Cocuk(gm.gameOverEkrani, "rekor", typeof(Text));
        Cocuk(gm.gameOverEkrani, "skor", typeof(Text));
        gm.menuEkrani = Gizli(new GameObject("menuEkrani"));
        gm.satisEkrani = Gizli(new GameObject("satisEkrani"));
        gm.menuButton = new GameObject("menuButton");
        gm.uyari = Gizli(new GameObject("uyari"));
        gm.materials = Enumerable.Range(0, 8).Select(i => new Material()).ToArray();

        // The joystick's pivot is its right edge, so its left edge reads -1 and its right edge +1.
        gm.joystick = new GameObject("joystick", typeof(RectTransform), typeof(Image));
        RectTransform alan = (RectTransform)gm.joystick.transform;
        // Position 600 with width 600 makes the field span x 0 to 600, so a touch at 300 reads 0
        // and one at 450 reads 0.5.
        alan.position = new Vector3(600, 0);
        alan.sizeDelta = new Vector2(600, 100);
        Cocuk(gm.joystick, "cerceve");
        // topuz is child 1; the tests read its Image's anchoredPosition.
        Cocuk(gm.joystick, "topuz", typeof(RectTransform), typeof(Image));
        joystick = gm.joystick.AddComponent<Joystick>();
        joystick.textMeshAtilanTopSayisi = gm.textMeshAtilanTopSayisi;
        // KeepAsPrefab takes it out of the scene list, so it gets no Awake or Update and no Find
        // sees it; Instantiate clones keep the Top tag, which Ekran counts and land looks up.
        joystick.topPrefab = new GameObject("Top", typeof(Rigidbody), typeof(Top)) { tag = "Top" };
        Engine.KeepAsPrefab(joystick.topPrefab);
        joystick.atici = new GameObject("atici").transform;
        joystick.atici.position = new Vector3(0, -1);
        Cocuk(joystick.atici.gameObject, "nisan", typeof(Renderer)).transform.position = joystick.atici.position;
        joystick.geciciTop = new GameObject("geciciTop").transform;
        // land hands this object to each ball, and Top destroys itself only on a collision whose
        // object is tagged Zemin.
        zemin = new GameObject("zemin") { tag = "Zemin" };
        zemin.transform.position = new Vector3(0, -2);

        gokYuzu = new GameObject("gokYuzu", typeof(Renderer), typeof(GokYuzu));
        gokYuzu.transform.position = new Vector3(0, 4, 10);
        // A fresh material has no offsets stored, so Ekran prints gokyuzu=0 until one is set.
        gokYuzu.GetComponent<Renderer>().material = new Material();
    }

    /// <summary>
    /// Makes the new object the parent's next child, so call order fixes the child indices that
    /// Ekran and the tests use.
    /// </summary>
    static GameObject Cocuk(GameObject ebeveyn, string ad, params Type[] bilesenler)
    {
        GameObject cocuk = new GameObject(ad, bilesenler);
        cocuk.transform.SetParent(ebeveyn.transform);
        return cocuk;
    }

    /// <summary>
    /// A free-standing object, child of nothing, holding one Text.
    /// </summary>
    static Text Yazi(string ad) => new GameObject(ad, typeof(Text)).GetComponent<Text>();

    /// <summary>
    /// Returns the object so it can be created, hidden and assigned in one expression.
    /// </summary>
    static GameObject Gizli(GameObject nesne)
    {
        nesne.SetActive(false);
        return nesne;
    }

    /// <summary>
    /// One typed command: a touch on the joystick, engine steps, a button click, or the balls in
    /// flight landing on the floor (the physics engine's part).
    /// </summary>
    public static void Komut(string satir)
    {
        // Empty entries are dropped; sayili holds only for exactly two tokens whose second parses
        // as an invariant-culture float, so down with no number, or with extra words, falls
        // through to unknown command.
        string[] p = satir.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string ad = p.Length > 0 ? p[0] : "";
        float x = 0;
        bool sayili = p.Length == 2 && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
        PointerEventData dokunus = new PointerEventData { position = new Vector2(x, 0) };
        // Touch commands are dropped silently while the joystick or any parent is inactive.
        bool dokunabilir = joystick.gameObject.activeInHierarchy;

        // down, drag and up reach the joystick with a pointer at (x, 0). land only queues each
        // active ball's destruction, which Engine applies at the end of the next Step, so a step
        // must follow. step n runs whole steps while i < n, so step 2.5 runs 3 and step 0 none.
        // click invokes the named GM method; a click with an unlisted name or none prints no such
        // button.
        if (ad == "down" && sayili) { if (dokunabilir) joystick.OnPointerDown(dokunus); }
        else if (ad == "drag" && sayili) { if (dokunabilir) joystick.OnDrag(dokunus); }
        else if (ad == "up" && p.Length == 1) { if (dokunabilir) joystick.OnPointerUp(dokunus); }
        else if (ad == "land" && p.Length == 1)
            foreach (GameObject top in GameObject.FindGameObjectsWithTag("Top")) top.SendMessage("OnCollisionEnter", new Collision(zemin));
        else if (ad == "step" && sayili) for (int i = 0; i < x; i++) Engine.Step();
        else if (ad == "click" && p.Length == 2 && butonlar.Contains(p[1])) typeof(GM).GetMethod(p[1]).Invoke(gm, null);
        else if (ad == "click") Console.WriteLine("no such button: " + string.Join(" ", p.Skip(1)));
        else Console.WriteLine("unknown command: " + satir);
    }

    /// <summary>What the screen shows, a few lines.</summary>
    public static string Ekran()
    {
        StringBuilder s = new StringBuilder();
        TextMesh sayac = gm.textMeshAtilanTopSayisi;
        // Level, score, best and the ball counter, or - while the counter is hidden.
        s.AppendLine(string.Join(" | ", gm.levelText.text, gm.skorText.text, gm.rekorText.text, sayac.gameObject.activeSelf ? sayac.text : "-"));
        for (int i = 1; i <= 8; i++)
        {
            // Rows are found by tag, and FindWithTag sees active objects only, so all eight rows
            // must stay active.
            Transform satir = GameObject.FindWithTag("stn" + i).transform;
            s.AppendLine("stn" + i + " " + string.Join(" ", Enumerable.Range(0, 7).Select(j => Hucre(satir.GetChild(j).gameObject))));
        }

        // Each open screen adds one entry: uyari alone, menu and satis with their texts, gameover
        // with its two result texts and both button texts.
        List<string> ekranlar = new List<string>();
        if (gm.uyari.activeSelf) ekranlar.Add("uyari");
        if (gm.menuEkrani.activeSelf) ekranlar.Add("menu[" + Yazilar(gm.dilDegistirTextler.Take(6)) + "]");
        if (gm.satisEkrani.activeSelf) ekranlar.Add("satis[" + Yazilar(gm.dilDegistirTextler.Skip(6)) + "]");
        if (gm.gameOverEkrani.activeSelf)
        {
            Transform g = gm.gameOverEkrani.transform;
            ekranlar.Add("gameover[" + Yazilar(new[] { g.GetChild(1).GetComponent<Text>(), g.GetChild(2).GetComponent<Text>(), gm.tekrarOynaText, gm.reklamSeyretText }) + "]");
        }
        s.AppendLine("ekranlar: " + (ekranlar.Count > 0 ? string.Join(" ", ekranlar) : "-"));

        Transform atici = joystick.atici;
        // X to two decimals, the aim's up direction, the held ball's position as x and y only, the
        // number of active balls, and the sky offset's x to at most six decimals.
        s.Append(gm.joystick.activeSelf ? "joystick X=" + Sayi(joystick.X) : "joystick kapali");
        s.Append(" atici=" + (atici.gameObject.activeSelf ? Nokta(atici.up) : "gizli"));
        s.Append(" geciciTop=" + (joystick.geciciTop.gameObject.activeSelf ? Nokta(joystick.geciciTop.position) : "gizli"));
        s.Append(" toplar=" + GameObject.FindGameObjectsWithTag("Top").Length);
        s.Append(" gokyuzu=" + gokYuzu.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x.ToString("0.######", CultureInfo.InvariantCulture));
        return s.ToString();
    }

    /// <summary>
    /// A Priket prints its child 0 number; other tags go through harfler, unknown ones to ?.
    /// </summary>
    static string Hucre(GameObject hucre) =>
        !hucre.activeSelf ? "." : hucre.tag == "Priket" ? hucre.transform.GetChild(0).GetComponent<TextMesh>().text : harfler.GetValueOrDefault(hucre.tag, "?");

    /// <summary>
    /// Newlines become spaces, so a two-line text such as REKOR\n257 prints as REKOR 257.
    /// </summary>
    static string Yazilar(IEnumerable<Text> yazilar) => string.Join(" | ", yazilar.Select(y => y.text.Replace("\n", " ")));

    /// <summary>
    /// Invariant culture keeps the decimal point a dot whatever the machine's locale.
    /// </summary>
    static string Sayi(float f) => f.ToString("0.00", CultureInfo.InvariantCulture);

    static string Nokta(Vector3 v) => "(" + Sayi(v.x) + "," + Sayi(v.y) + ")";
}
