/*
 * Tests that play the game through Sahne: each seeds PlayerPrefs, builds a fresh scene with
 * Sahne.Baslat, then drives it by calling GM methods directly or by sending Komut lines, and
 * checks texts, prefs, active flags and the board as Ekran prints it. PlayerPrefs, Time.timeScale
 * and the engine's object list are static, so the constructor resets what a test may change and
 * parallel runs are turned off. Engine time moves only through step commands, so timed effects are
 * checked by step counts of 0.02 s each.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so the constructor runs before every one.
/// </summary>
public class OyunTestleri
{
    public OyunTestleri()
    {
        // Clears only the in-memory prefs, so Baslat sees a first launch unless the test sets keys
        // before calling it.
        PlayerPrefs.DeleteAll();
        // A test that opens the menu leaves timeScale at 0, which would freeze game time in the
        // next test.
        Time.timeScale = 1;
        // Cikis sets this and nothing in the scene clears it.
        Sahne.cikisIstendi = false;
    }

    static GM gm => Sahne.gm;
    /// <summary>
    /// j is the column, 0 to 6, used as the child index.
    /// </summary>
    static Transform Hucre(int satir, int j) => GameObject.FindWithTag("stn" + satir).transform.GetChild(j);
    /// <summary>
    /// Counts only active Priket cells; a hidden cell keeps whatever tag it last had.
    /// </summary>
    static GameObject[] Priketler(int satir) =>
        Enumerable.Range(0, 7).Select(j => Hucre(satir, j).gameObject).Where(h => h.activeSelf && h.tag == "Priket").ToArray();
    /// <summary>
    /// The eight stnN lines of Ekran in row order; l[4..] in the tests drops the stnN label so rows
    /// can be compared after they move.
    /// </summary>
    static string[] Tahta() => Sahne.Ekran().Split('\n').Where(l => l.StartsWith("stn")).ToArray();
    static void Komutlar(params string[] komutlar) => Array.ForEach(komutlar, Sahne.Komut);

    static void PriketKoy(int satir, int j)
    {
        Hucre(satir, j).gameObject.tag = "Priket";
        Hucre(satir, j).gameObject.SetActive(true);
    }

    /// <summary>
    /// Console output is restored in finally even when the action throws.
    /// </summary>
    static string Yakala(Action eylem)
    {
        TextWriter eski = Console.Out;
        StringWriter yazi = new StringWriter();
        Console.SetOut(yazi);
        try { eylem(); } finally { Console.SetOut(eski); }
        return yazi.ToString();
    }

    /// <summary>
    /// With empty prefs, a first launch expects three or four Priket in stn1, each numbered 1, rows
    /// 2 to 8 empty, zeroed texts, counter x1, and stn1 saved under index 0 as KayitTag0j and
    /// KayitAktif0j, activeness as True or False.
    /// </summary>
    [Fact]
    public void IlkAcilistaYeniTahtaKurulurVeKaydedilir()
    {
        Sahne.Baslat();
        Assert.InRange(Priketler(1).Length, 3, 4);
        Assert.All(Priketler(1), p => Assert.Equal("1", p.transform.GetChild(0).GetComponent<TextMesh>().text));
        Assert.All(Enumerable.Range(2, 7), i => Assert.Empty(Priketler(i)));
        Assert.Equal(new[] { "SEVİYE : 0", "SKOR : 0", "REKOR : 0", "x1" },
            new[] { gm.levelText.text, gm.skorText.text, gm.rekorText.text, gm.textMeshAtilanTopSayisi.text });
        for (int j = 0; j < 7; j++)
        {
            Assert.Equal(Hucre(1, j).gameObject.tag, PlayerPrefs.GetString("KayitTag0" + j));
            Assert.Equal(Hucre(1, j).gameObject.activeSelf.ToString(), PlayerPrefs.GetString("KayitAktif0" + j));
        }
    }

    /// <summary>
    /// Both rows use Level 3: ReklamSkor 250 gives a start score of 300, while 350 stays 350; the
    /// counter and the new bricks then show the score plus one, for example x301.
    /// </summary>
    [Theory]
    [InlineData(250, 300)]
    [InlineData(350, 350)]
    public void BaslangicSkoruReklamSkorVeLevelinBuyugu(int reklamSkor, int skor)
    {
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("ReklamSkor", reklamSkor);
        Sahne.Baslat();
        Assert.Equal(skor, PlayerPrefs.GetInt("Skor"));
        Assert.Equal("x" + (skor + 1), gm.textMeshAtilanTopSayisi.text);
        Assert.All(Priketler(1), p => Assert.Equal("" + (skor + 1), p.transform.GetChild(0).GetComponent<TextMesh>().text));
    }

    /// <summary>
    /// Turkish is the default, so the language button offers ENGLISH; one click stores ingilizce
    /// and relabels the menu and score texts at once.
    /// </summary>
    [Fact]
    public void DilDegistirIngilizceyeGecer()
    {
        Sahne.Baslat();
        Assert.Equal("ENGLISH", gm.dilText.text);
        Assert.Equal(new[] { "DEVAM", "SKOR TABLOSU", "YENİDEN BAŞLA", "DİL", "SIFIRLA", "ÇIKIŞ", "100 PUAN" }, gm.dilDegistirTextler.Take(7).Select(t => t.text));
        Sahne.Komut("click DilDegistir");
        Assert.Equal("ingilizce", PlayerPrefs.GetString("Dil"));
        Assert.Equal(new[] { "RESUME", "LEADERBOARD", "RESTART", "LANGUAGE", "RESET", "QUIT", "100 POINTS" }, gm.dilDegistirTextler.Take(7).Select(t => t.text));
        Assert.Equal("SCORE : 0", gm.skorText.text);
    }

    /// <summary>
    /// Comparing rows 1 to 7 before with rows 2 to 8 after checks a one-row shift with a new stn1
    /// and GameOver stored as 1. After five advances the first row is at stn6 with no warning; the
    /// sixth brings it to stn7 and shows uyari.
    /// </summary>
    [Fact]
    public void OyunuIlerletSatirlariKaydirirVeUyarir()
    {
        Sahne.Baslat();
        string[] once = Tahta();
        gm.OyunuIlerlet();
        string[] sonra = Tahta();
        Assert.Equal(once[..7].Select(l => l[4..]), sonra[1..].Select(l => l[4..]));
        Assert.InRange(Priketler(1).Length, 3, 4);
        Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
        for (int i = 0; i < 4; i++) gm.OyunuIlerlet();
        Assert.False(gm.uyari.activeSelf);
        gm.OyunuIlerlet();
        Assert.NotEmpty(Priketler(7));
        Assert.True(gm.uyari.activeSelf);
    }

    /// <summary>
    /// Seven advances push the first row into stn8 and end the game: best 257 and Level 2 are
    /// stored, the joystick hides, and each stn8 cell has mass 10. The game-over screen is still
    /// hidden after 90 steps, 1.8 s, and open after 100, 2.0 s.
    /// </summary>
    [Fact]
    public void StnSekizdekiPriketOyunuBitirir()
    {
        PlayerPrefs.SetInt("ReklamSkor", 257);
        Sahne.Baslat();
        for (int i = 0; i < 7; i++) gm.OyunuIlerlet();
        Assert.Equal(257, PlayerPrefs.GetInt("Rekor"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal("REKOR : 257", gm.rekorText.text);
        Assert.False(gm.joystick.activeSelf);
        Assert.All(Enumerable.Range(0, 7), j => Assert.Equal(10, Hucre(8, j).GetComponent<Rigidbody>().mass));
        Sahne.Komut("step 90");
        Assert.False(gm.gameOverEkrani.activeSelf);
        Sahne.Komut("step 10");
        Assert.True(gm.gameOverEkrani.activeSelf && gm.satisEkrani.activeSelf && gm.imgKarart.activeSelf);
        Assert.False(gm.menuButton.activeSelf);
        Assert.Equal("REKOR\n257", gm.gameOverEkrani.transform.GetChild(1).GetComponent<Text>().text);
        Assert.Equal("SKOR\n257", gm.gameOverEkrani.transform.GetChild(2).GetComponent<Text>().text);
        Assert.Equal("TEKRAR OYNA\nBAŞLANGIÇ 200", gm.tekrarOynaText.text);
        Assert.Equal("REKLAM İZLE\nBAŞLANGIÇ 257", gm.reklamSeyretText.text);
    }

    /// <summary>
    /// A brick put at stn7 column 0 reaches stn8 in one advance; that leaves GameOver 0, and the
    /// game-over sound plays once when the screen opens.
    /// </summary>
    [Fact]
    public void StnSekizinIlkHucresindekiPriketGameOverSifirBirakir()
    {
        Sahne.Baslat();
        PriketKoy(7, 0);
        gm.OyunuIlerlet();
        Assert.Equal(0, PlayerPrefs.GetInt("GameOver"));
        Sahne.Komut("step 100");
        Assert.True(gm.gameOverEkrani.activeSelf);
        Assert.Equal(1, GameObject.FindWithTag("SesGameOver").GetComponent<AudioSource>().playCount);
    }

    /// <summary>
    /// Baslat rebuilds every object, so matching boards show the save restored the cells;
    /// Tahta()[4] is stn5 and token 3 its column 2, the Tas cell, printed T.
    /// </summary>
    [Fact]
    public void KayitliTahtaGameOverBirleYuklenir()
    {
        Sahne.Baslat();
        gm.OyunuIlerlet();
        Hucre(5, 2).gameObject.tag = "Tas";
        Hucre(5, 2).gameObject.SetActive(true);
        gm.OyunKaydet();
        string[] tahta = Tahta();
        Sahne.Baslat();
        Assert.Equal(tahta, Tahta());
        Assert.Equal("T", Tahta()[4].Split(' ')[3]);
    }

    /// <summary>
    /// With timeScale 0 each Step adds 0.02 × 0 to engine time, so ten steps leave Time.time
    /// unchanged; the second click resumes play and hides all three screens.
    /// </summary>
    [Fact]
    public void MenuEkraniOyunuDurdururVeSurdurur()
    {
        Sahne.Baslat();
        Sahne.Komut("click MenuEkraniAc");
        Assert.Equal(0, Time.timeScale);
        Assert.True(gm.menuEkrani.activeSelf && gm.satisEkrani.activeSelf && gm.imgKarart.activeSelf);
        float zaman = Time.time;
        Sahne.Komut("step 10");
        Assert.Equal(zaman, Time.time);
        Sahne.Komut("click MenuEkraniAc");
        Assert.Equal(1, Time.timeScale);
        Assert.False(gm.menuEkrani.activeSelf || gm.satisEkrani.activeSelf || gm.imgKarart.activeSelf);
    }

    /// <summary>
    /// eski == null goes through the engine's overloaded operator, which counts the destroyed old
    /// object as null, where Assert.Null would see a live reference. The new GM must be
    /// GM.instance, play runs again, Level 2 gives SKOR : 200, and stn2 has no brick.
    /// </summary>
    [Fact]
    public void ResetYeniTahtaKurar()
    {
        Sahne.Baslat();
        gm.OyunuIlerlet();
        PlayerPrefs.SetInt("Level", 2);
        Sahne.Komut("click MenuEkraniAc");
        GM eski = gm;
        Sahne.Komut("click Reset");
        Assert.True(eski == null);
        Assert.Same(gm, GM.instance);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("GameOver"));
        Assert.Equal("SKOR : 200", gm.skorText.text);
        Assert.Empty(Priketler(2));
        Assert.False(gm.menuEkrani.activeSelf);
    }

    /// <summary>
    /// Stored English and a best of 500 are wiped; the language is written back as turkce and the
    /// menu shows DEVAM.
    /// </summary>
    [Fact]
    public void OyunuSifirlaHerSeyiSiler()
    {
        PlayerPrefs.SetString("Dil", "ingilizce");
        PlayerPrefs.SetInt("Rekor", 500);
        Sahne.Baslat();
        Sahne.Komut("click OyunuSifirla");
        Assert.Equal("turkce", PlayerPrefs.GetString("Dil"));
        Assert.Equal("REKOR : 0", gm.rekorText.text);
        Assert.Equal("DEVAM", gm.dilDegistirTextler[0].text);
    }

    /// <summary>
    /// ShowLeaderboardUI prints the board's best reported score, so the single captured line shows
    /// 9999 was reported before the board was shown.
    /// </summary>
    [Fact]
    public void GoogleSkorGosterSkoruBildirirVeGosterir()
    {
        PlayerPrefs.SetInt("ReklamSkor", 9999);
        Sahne.Baslat();
        Assert.Equal("Leaderboard YOUR_LEADERBOARD_ID: 9999\n", Yakala(() => Sahne.Komut("click GoogleSkorGoster")));
    }

    /// <summary>
    /// Application.Quit raises quitting, whose handler in Sahne sets the flag; the button sound
    /// plays once.
    /// </summary>
    [Fact]
    public void CikisUygulamayiKapatir()
    {
        Sahne.Baslat();
        Sahne.Komut("click Cikis");
        Assert.True(Sahne.cikisIstendi);
        Assert.Equal(1, GameObject.FindWithTag("SesButton").GetComponent<AudioSource>().playCount);
    }

    /// <summary>
    /// The brick at stn8 column 5 is a unit cube at (2, 1). drag 450 reads X 0.5, moves the knob
    /// 150, half of 300, and turns the aim to (0.766, 0.643). A ray from (0, -1) that way crosses
    /// the cube's left face at t ≈ 1.958 but its bottom face y 0.5 only at t = 1.5 / 0.643 ≈ 2.333,
    /// so it enters at x ≈ 0.766 × 2.333 ≈ 1.787. After down the aim points straight up and the
    /// held ball and aim line show.
    /// </summary>
    [Fact]
    public void NisanAlmaAticiyiCevirir()
    {
        Sahne.Baslat();
        PriketKoy(8, 5);
        Sahne.Komut("drag 450");
        Assert.Equal(0.5f, Sahne.joystick.X, 3);
        Assert.Equal(0.766f, Sahne.joystick.atici.up.x, 3);
        Assert.Equal(0.643f, Sahne.joystick.atici.up.y, 3);
        Assert.Equal(150, gm.joystick.transform.GetChild(1).GetComponent<Image>().rectTransform.anchoredPosition.x, 3);
        Assert.Equal(1.787f, Sahne.joystick.geciciTop.position.x, 2);
        Assert.Equal(0.5f, Sahne.joystick.geciciTop.position.y, 3);
        Sahne.Komut("down 450");
        Assert.Equal(1, Sahne.joystick.atici.up.y, 3);
        Assert.True(Sahne.joystick.geciciTop.gameObject.activeSelf);
        Assert.True(Sahne.joystick.atici.GetChild(0).GetComponent<Renderer>().enabled);
    }

    /// <summary>
    /// ReklamSkor 2 leads to three balls. The first leaves with velocity (19.151, 16.070), 25 times
    /// the aim direction, and the counter reads x2; once atisSerbest clears, all three are out, the
    /// counter reads x0, it and the aim hide, and a drag to 300, which would read 0, leaves X at
    /// 0.5.
    /// </summary>
    [Fact]
    public void BirakincaSkorArtiBirTopAtilir()
    {
        PlayerPrefs.SetInt("ReklamSkor", 2);
        Sahne.Baslat();
        Komutlar("down 300", "drag 450", "up");
        Assert.False(Sahne.joystick.geciciTop.gameObject.activeSelf);
        // Waits at most 100 steps, 2 s, for the first ball to appear.
        for (int i = 0; i < 100 && GameObject.FindGameObjectsWithTag("Top").Length == 0; i++) Sahne.Komut("step 1");
        Assert.Equal("x2", gm.textMeshAtilanTopSayisi.text);
        GameObject top = GameObject.FindWithTag("Top");
        Assert.Equal(new[] { 19.151f, 16.070f }, new[] { top.GetComponent<Rigidbody>().velocity.x, top.GetComponent<Rigidbody>().velocity.y }.Select(v => MathF.Round(v, 3)));
        for (int i = 0; i < 20 && Sahne.joystick.atisSerbest; i++) Sahne.Komut("step 1");
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Top").Length);
        Assert.Equal("x0", gm.textMeshAtilanTopSayisi.text);
        Assert.False(gm.textMeshAtilanTopSayisi.gameObject.activeSelf || Sahne.joystick.atici.gameObject.activeSelf);
        Sahne.Komut("drag 300");
        Assert.Equal(0.5f, Sahne.joystick.X, 3);
    }

    /// <summary>
    /// land queues every ball's destruction and the following steps apply it and end the round:
    /// score 1, the old stn1 now at stn2, new bricks numbered 2, counter x2 and aim shown again,
    /// and drags accepted once more.
    /// </summary>
    [Fact]
    public void ToplarInincaTurBitipTahtaIlerler()
    {
        Sahne.Baslat();
        string[] once = Tahta();
        Komutlar("down 300", "up", "step 60", "land", "step 2");
        Assert.Equal(1, PlayerPrefs.GetInt("Skor"));
        Assert.Equal(once[0][4..], Tahta()[1][4..]);
        Assert.All(Priketler(1), p => Assert.Equal("2", p.transform.GetChild(0).GetComponent<TextMesh>().text));
        Assert.Equal("SKOR : 1", gm.skorText.text);
        Assert.Equal("x2", gm.textMeshAtilanTopSayisi.text);
        Assert.True(gm.textMeshAtilanTopSayisi.gameObject.activeSelf && Sahne.joystick.atici.gameObject.activeSelf);
        Sahne.Komut("drag 450");
        Assert.Equal(0.5f, Sahne.joystick.X, 3);
    }

    /// <summary>
    /// Three steps make Time.time 0.06; the sky's offset x is expected at exactly -Time.time ×
    /// 0.0001.
    /// </summary>
    [Fact]
    public void GokYuzuKayar()
    {
        Sahne.Baslat();
        Sahne.Komut("step 3");
        Assert.Equal(-Time.time * 0.0001f, Sahne.gokYuzu.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x);
    }
}
