/*
 * Runs the brick-board game on eight rows tagged stn1 to stn8, each with priketSatirSayi cells
 * whose tag, material, active state and number label together describe the board. Setup, called
 * from Awake, either builds a fresh stn1 row or restores a board saved in PlayerPrefs, chosen by
 * the GameOver key. After each volley Joystick calls OyunuIlerlet, which moves every row into the
 * next-numbered one, refreshes the warning, checks for game over and fills stn1 anew;
 * YeniPriketYukle then saves the whole board. Skor, Level, Rekor and the saved board all live in
 * PlayerPrefs, which Joystick shares, and the menu methods pause, reload or wipe that state.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class GM : MonoBehaviour
{
    public Text dilText, skorText, rekorText, levelText, reklamSeyretText, tekrarOynaText;
    public TextMesh textMeshAtilanTopSayisi;
    public GameObject joystick, imgKarart, gameOverEkrani, menuEkrani, satisEkrani, menuButton, uyari;
    public Text[] dilDegistirTextler;
 

    private GameObject a, yeniPriket;
    private AudioSource sesGameOver, sesButton;
    

    /// <summary>
    /// Indexed by cell kind as YeniPriketYukle and OyunYukle use it: 0 for Priket and emptied
    /// cells, 1 Tas, 2 Satir, 4 TopBuyut, 5 TopKucult, 6 TopKazan, 7 TopKotu, so it needs at least
    /// eight entries.
    /// </summary>
    public Material[] materials;
    /// <summary>
    /// Cells per row; every row loop reads children 0 to priketSatirSayi-1, so each stn row needs
    /// at least that many children.
    /// </summary>
    public int priketSatirSayi = 7;

    Color colorStart;
    
   

    /// <summary>
    /// Supplies the kelimeler word list that every label here is built from.
    /// </summary>
    Dil dil;

    private void Awake()
    {        


        // Looked up before Setup runs, because Setup's labels read dil.kelimeler.
        dil = GameObject.FindWithTag("Dil").GetComponent<Dil>();

        // Keeps one GM in instance for Joystick to call; a second copy destroys its own
        // GameObject.
        if (instance == null)
        {
            instance = this;
        }

        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // First run only: defaults the language to Turkish and labels the language button with the
        // language it would switch to.
        if (!PlayerPrefs.HasKey("Dil"))
        {
            PlayerPrefs.SetString("Dil", "turkce");
            dilText.text = "ENGLISH";
        }

        Setup();
       
    }
    
    void Start()
    {
        Camera.main.orthographic = false;
        // Fills the fixed menu labels from the word list; slots 6 to 11 pair a fixed amount or
        // price with a word from the same list.
        dilDegistirTextler[0].text = dil.kelimeler[4];
        dilDegistirTextler[1].text = dil.kelimeler[11];
        dilDegistirTextler[2].text = dil.kelimeler[5];
        dilDegistirTextler[3].text = dil.kelimeler[12];
        dilDegistirTextler[4].text = dil.kelimeler[7];
        dilDegistirTextler[5].text = dil.kelimeler[6];

        dilDegistirTextler[6].text = "100 " + dil.kelimeler[3];
        dilDegistirTextler[7].text = "250 " + dil.kelimeler[3];
        dilDegistirTextler[8].text = "1000 " + dil.kelimeler[3];
        dilDegistirTextler[9].text = "0.99 " + dil.kelimeler[14];
        dilDegistirTextler[10].text = "1.99 " + dil.kelimeler[14];
        dilDegistirTextler[11].text = "2.99 " + dil.kelimeler[14];
        // Activate makes Play Games the Social.Active platform, which ShowLB's cast relies on; the
        // sign-in result is ignored, so GoogleSkorGoster checks authentication itself.
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) => { });
    }
    /// <summary>
    /// Chooses between a fresh board and the saved one, then writes the score, record, level and
    /// ball-count labels.
    /// </summary>
    public void Setup()
    {
       

        sesButton = GameObject.FindGameObjectWithTag("SesButton").GetComponent<AudioSource>();

        // Resets atilacakTop to 1 on every setup.
        PlayerPrefs.SetInt("atilacakTop", 1);
        // GameOver is 1 while a saved board can be resumed; CheckGameOver, Reset and OyunuSifirla
        // set it to 0, and 0 means a fresh board is built here.
        if (PlayerPrefs.GetInt("GameOver") == 0)
        {
            // A fresh board starts from the larger of ReklamSkor and Level*100. Example: Level 3
            // with ReklamSkor 250 gives Skor 300, while ReklamSkor 420 gives 420.
            if (PlayerPrefs.GetInt("ReklamSkor") >= PlayerPrefs.GetInt("Level") * 100)
            {
                PlayerPrefs.SetInt("Skor", PlayerPrefs.GetInt("ReklamSkor"));
            }
            else
            {
                PlayerPrefs.SetInt("Skor", PlayerPrefs.GetInt("Level") * 100);
            }
            YeniPriketYukle(PlayerPrefs.GetInt("Skor"));
        }
        else
        {
            // Restores the saved rows; OyunYukle ends with CheckGameOver, which re-derives Level
            // and may end the game at once if the restored stn8 holds a Priket.
            OyunYukle();
            gameObject.GetComponent<Transform>().GetChild(0).GetComponent<AudioSource>().Play();
        }
        
        rekorText.text = dil.kelimeler[1] + " : " + PlayerPrefs.GetInt("Rekor");
        skorText.text = dil.kelimeler[2] + " : " + PlayerPrefs.GetInt("Skor");
        // The counter shows the volley size, since Joystick fires Skor+1 balls.
        textMeshAtilanTopSayisi.text = "x" + (PlayerPrefs.GetInt("Skor") + 1);
        levelText.text = dil.kelimeler[0] + " : " + PlayerPrefs.GetInt("Level");
        // Sets the warning for the board just built or loaded.
        UyariAc();
    }
    /// <summary>
    /// Fills stn1 with a random row whose Prikets carry skor+1, then saves the board. Each cell is
    /// hidden first, then has a 1-in-2 chance of a Priket while fewer than 4 are placed; otherwise
    /// a roll may place one special cell.
    /// </summary>
    void YeniPriketYukle(int skor)
    {
        GameObject satir = GameObject.FindWithTag("stn1");
        int priketSayisi = 0;
        int alttakiTasSayisi = 0;
        int priketTas = 0;
        int priketYatay = 0;
        int topKucultYatay = 0;
        int topKazanYatay = 0;
        int topKotuYatay = 0;

        // Counts active Tas cells in stn2, the row that sits next to the new stn1, so a Tas is
        // placed only when stn2 holds none.
        GameObject altSatir = GameObject.FindWithTag("stn2");
        for (int y = 0;y < priketSatirSayi;y++)
        {
            if(altSatir.transform.GetChild(y).gameObject.tag == "Tas" && altSatir.transform.GetChild(y).gameObject.activeSelf == true)
            {
                alttakiTasSayisi++;
            }
        }

        for (int i = 0; i < priketSatirSayi; i++)
        {
            satir.transform.GetChild(i).gameObject.SetActive(false);

            // Range(0, 2) returns 0 or 1; the cap keeps at most 4 Prikets per row.
            if (UnityEngine.Random.Range(0, 2) == 1 && priketSayisi < 4)
            {
                satir.transform.GetChild(i).gameObject.GetComponent<Renderer>().material = materials[0];
                satir.transform.GetChild(i).gameObject.tag = "Priket";
                satir.transform.GetChild(i).gameObject.SetActive(true);
                // Example: skor 12 labels each Priket 13.
                satir.transform.GetChild(i).GetChild(0).GetComponent<TextMesh>().text = "" + (skor+1);
                priketSayisi++;
            }
            else
            {
                // Range(0, 31) yields 0..30. Rolls 0..3 give a Tas, 21 Satir, 25 TopKucult, 27
                // TopKazan and 29 TopKotu, each at most once per row; any other roll leaves the
                // cell hidden.
                int topTespit = UnityEngine.Random.Range(0, 31);

                if (topTespit <= 3 && priketTas < 1 &&alttakiTasSayisi == 0)
                {
                    satir.transform.GetChild(i).gameObject.tag = "Tas";
                    satir.transform.GetChild(i).gameObject.GetComponent<Renderer>().material = materials[1];
                    satir.transform.GetChild(i).gameObject.SetActive(true);
                    satir.transform.GetChild(i).GetChild(0).GetComponent<TextMesh>().text = string.Empty;
                    priketTas++;
                }
                else if(topTespit == 21 && priketYatay < 1)
                {
                    satir.transform.GetChild(i).gameObject.GetComponent<Renderer>().material = materials[2];
                    satir.transform.GetChild(i).gameObject.tag = "Satir";
                    satir.transform.GetChild(i).gameObject.SetActive(true);
                    satir.transform.GetChild(i).GetChild(0).GetComponent<TextMesh>().text = string.Empty;
                    priketYatay++;
                }
                else if (topTespit == 25 && topKucultYatay < 1)
                {
                    satir.transform.GetChild(i).gameObject.GetComponent<Renderer>().material = materials[5];
                    satir.transform.GetChild(i).gameObject.tag = "TopKucult";
                    satir.transform.GetChild(i).gameObject.SetActive(true);
                    satir.transform.GetChild(i).GetChild(0).GetComponent<TextMesh>().text = string.Empty;
                    topKucultYatay++;
                }
                else if(topTespit == 27 && topKazanYatay < 1)
                {
                    satir.transform.GetChild(i).gameObject.GetComponent<Renderer>().material = materials[6];
                    satir.transform.GetChild(i).gameObject.tag = "TopKazan";
                    satir.transform.GetChild(i).gameObject.SetActive(true);
                    satir.transform.GetChild(i).GetChild(0).GetComponent<TextMesh>().text = string.Empty;
                    topKazanYatay++;
                }
                else if (topTespit == 29 && topKotuYatay < 1)
                {
                    satir.transform.GetChild(i).gameObject.GetComponent<Renderer>().material = materials[7];
                    satir.transform.GetChild(i).gameObject.tag = "TopKotu";
                    satir.transform.GetChild(i).gameObject.SetActive(true);
                    satir.transform.GetChild(i).GetChild(0).GetComponent<TextMesh>().text = string.Empty;
                    topKotuYatay++;
                }
                else
                {
                    // Also reached when the rolled kind is already used in this row, e.g. a second
                    // roll of 0..3 after a Tas.
                    satir.transform.GetChild(i).gameObject.GetComponent<Renderer>().material = materials[0];
                    satir.transform.GetChild(i).gameObject.SetActive(false);
                    satir.transform.GetChild(i).GetChild(0).GetComponent<TextMesh>().text = string.Empty;
                }
            }                      
        }

        // A row with fewer than 3 Prikets is rebuilt from scratch by recursion; the counters are
        // locals, so each attempt starts over, and only the accepted row is saved.
        if (priketSayisi < 3)
        {
            YeniPriketYukle(skor);
        }
        else
        {
            // Saves after the new row exists, so the stored board matches what is shown; child 0's
            // AudioSource plays once per accepted row.
            OyunKaydet();            
            gameObject.GetComponent<Transform>().GetChild(0).GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Copies one row onto another cell by cell: material, tag, active state, label visibility and
    /// label text. Both rows must be found by tag and have priketSatirSayi children.
    /// </summary>
    public void priketleriKaydir(string aranacakPriketler,string yuklenecekPriketler)
    {
        GameObject aranacakSatir = GameObject.FindGameObjectWithTag(aranacakPriketler);
        GameObject yuklenecekSatir = GameObject.FindGameObjectWithTag(yuklenecekPriketler);

        for (int i = 0; i < priketSatirSayi; i++)
        {
            yuklenecekSatir.transform.GetChild(i).gameObject.GetComponent<Renderer>().material = aranacakSatir.transform.GetChild(i).gameObject.GetComponent<Renderer>().material;
            yuklenecekSatir.transform.GetChild(i).gameObject.tag = aranacakSatir.transform.GetChild(i).gameObject.tag;
            yuklenecekSatir.transform.GetChild(i).gameObject.SetActive(aranacakSatir.transform.GetChild(i).gameObject.activeSelf);
            yuklenecekSatir.transform.GetChild(i).GetChild(0).gameObject.SetActive(aranacakSatir.transform.GetChild(i).GetChild(0).gameObject.activeSelf);
            yuklenecekSatir.transform.GetChild(i).GetChild(0).GetComponent<TextMesh>().text = aranacakSatir.transform.GetChild(i).GetChild(0).GetComponent<TextMesh>().text;
        }
    }
    /// <summary>
    /// Shows the warning when any active Priket sits in stn7, the row the next shift moves into
    /// stn8, where CheckGameOver ends the game.
    /// </summary>
    public void UyariAc()
    {
        GameObject satir = GameObject.FindGameObjectWithTag("stn7");
        int oyunBitisSayisi = 0;

        for (int i = 0; i < priketSatirSayi; i++)
        {
            if (satir.transform.GetChild(i).gameObject.tag == "Priket" && satir.transform.GetChild(i).gameObject.activeSelf == true)
            {
                oyunBitisSayisi++;
            }
        }

        if(oyunBitisSayisi > 0)
        {
            uyari.SetActive(true);
        }
        else
        {
            uyari.SetActive(false);
        }
    }
    /// <summary>
    /// Records a new Rekor, recomputes Level as Skor/100 by integer division (Skor 257 gives Level
    /// 2), then ends the game if stn8 holds an active Priket.
    /// </summary>
    void CheckGameOver()
    {
        if (PlayerPrefs.GetInt("Skor") > PlayerPrefs.GetInt("Rekor"))
        {
            PlayerPrefs.SetInt("Rekor", PlayerPrefs.GetInt("Skor"));
          rekorText.text = dil.kelimeler[1] + " : " + PlayerPrefs.GetInt("Skor");
            
        }
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Skor") / 100);
        levelText.text = dil.kelimeler[0] + " : " + PlayerPrefs.GetInt("Level");
        GameObject satir = GameObject.FindGameObjectWithTag("stn8");

        // Stops at the first active Priket, so the game-over steps run once and GameOver stays 0.
        // With none, every cell sets GameOver to 1.
        for (int i = 0; i < priketSatirSayi; i++)
        {
            if (satir.transform.GetChild(i).gameObject.tag == "Priket" && satir.transform.GetChild(i).gameObject.activeSelf == true)
            {

                // Game over: every cell gets a Rigidbody so the board falls, aiming is switched
                // off, the score goes to the leaderboard and the game-over screen opens 2 seconds
                // later.
                EkleRigidbody();
                
                // 0 makes the next Setup build a fresh board instead of loading this one.
                PlayerPrefs.SetInt("GameOver", 0);
                joystick.SetActive(false);
                sesGameOver = GameObject.FindGameObjectWithTag("SesGameOver").GetComponent<AudioSource>();
                sesGameOver.Play();
                Social.ReportScore(PlayerPrefs.GetInt("Skor"), "YOUR_LEADERBOARD_ID", (bool success) => { });
                // Invoke counts scaled time, so the screen waits while timeScale is 0.
                Invoke("GameOverEkraniAc", 2f);
                break;
            }
            else
            {
                PlayerPrefs.SetInt("GameOver", 1);
            }
        }
    }
    /// <summary>
    /// Needs PlayGamesPlatform as Social.Active, which Start sets through Activate.
    /// </summary>
    public void ShowLB()
    {
       ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
    }
    /// <summary>
    /// Button handler: with a signed-in user it posts Skor first and opens the leaderboard only if
    /// that succeeds; without one it only plays the click sound.
    /// </summary>
    public void GoogleSkorGoster()
    {
        sesButton.Play();
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(PlayerPrefs.GetInt("Skor"), "YOUR_LEADERBOARD_ID", (bool success) =>
            {
                if (success)
                {
                    ShowLB();
                }
                else
                {
                    Debug.Log("Add Score Fail");
                }
            });            
        }
    }
    /// <summary>
    /// Covers stn1..stn8, priketSatirSayi cells each.
    /// </summary>
    void EkleRigidbody()
    {
        // Rows are addressed as "stn" + 1..8.
        for (int i = 0; i < 8; i++)
        {            
            GameObject satir = GameObject.FindGameObjectWithTag("stn" + (i+1));

            for (int j = 0; j < priketSatirSayi; j++)
            {
                // Unity's object-to-bool conversion makes this true only when the cell has no
                // Rigidbody, so cells that already have one are skipped.
                if (satir.transform.GetChild(j).gameObject.GetComponent<Rigidbody>() == false)
                {
                    satir.transform.GetChild(j).gameObject.AddComponent<Rigidbody>();
                    // Each added body gets mass 10.
                    satir.transform.GetChild(j).gameObject.GetComponent<Rigidbody>().mass = 10;
                }
            }

        }
    }

    void GameOverEkraniAc()
    {
        // Child 1 shows the record and child 2 the score, each under its word.
        gameOverEkrani.transform.GetChild(1).GetComponent<Text>().text = dil.kelimeler[1] +"\n" + PlayerPrefs.GetInt("Rekor");
        gameOverEkrani.transform.GetChild(2).GetComponent<Text>().text = dil.kelimeler[2] + "\n" + PlayerPrefs.GetInt("Skor");
        satisEkrani.SetActive(true);
        imgKarart.SetActive(true);
        gameOverEkrani.SetActive(true);
        menuButton.SetActive(false);
        // One button offers continuing from the current Skor and the other restarting from
        // Level*100, the figure Setup uses when ReklamSkor is lower.
        reklamSeyretText.text = dil.kelimeler[9] + "\n" + dil.kelimeler[10] +" " +PlayerPrefs.GetInt("Skor");
        tekrarOynaText.text = dil.kelimeler[8] + "\n" + dil.kelimeler[10] + " " + PlayerPrefs.GetInt("Level") * 100;
    }
    /// <summary>
    /// Clears GameOver so the reloaded scene starts a fresh board, undoes any pause from
    /// MenuEkraniAc, then reloads the active scene, which runs Awake and Setup again.
    /// </summary>
    public void Reset()
    {
        PlayerPrefs.SetInt("GameOver", 0);
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void Cikis()
    {
        sesButton.Play();
        Application.Quit();
    }
    /// <summary>
    /// DeleteAll wipes every key, including Rekor, the language and the saved board; after the
    /// reload Awake restores the Turkish default.
    /// </summary>
    public void OyunuSifirla()
    {
        sesButton.Play();
        PlayerPrefs.DeleteAll();
        Reset();
    }
    /// <summary>
    /// Toggles pause: only a timeScale of exactly 1 opens the menu and freezes time, and any other
    /// value resumes and hides every overlay.
    /// </summary>
    public void MenuEkraniAc()
    {
        sesButton.Play();
        if (Time.timeScale == 1f)
        {
            Time.timeScale = 0;
            imgKarart.SetActive(true);
            menuEkrani.SetActive(true);
            satisEkrani.SetActive(true);
            gameOverEkrani.SetActive(false);
        }
        else
        {
            Time.timeScale = 1;
            imgKarart.SetActive(false);
            gameOverEkrani.SetActive(false);
            menuEkrani.SetActive(false);
            satisEkrani.SetActive(false);
            gameOverEkrani.SetActive(false);            
        }
    }
    /// <summary>
    /// Called by Joystick after each volley. Rows are copied from stn7 into stn8 first and from
    /// stn1 into stn2 last, so each row is read before it is overwritten; the reverse order would
    /// spread stn1 over the whole board. The warning and game-over check then see the shifted
    /// board, and stn1 is generated anew.
    /// </summary>
    public void OyunuIlerlet()
    {
        // Refreshes the score label with the Skor that Joystick has just raised.
        skorText.text = dil.kelimeler[2] + " : " + PlayerPrefs.GetInt("Skor");
        priketleriKaydir("stn7", "stn8");
        priketleriKaydir("stn6", "stn7");
        priketleriKaydir("stn5", "stn6");
        priketleriKaydir("stn4", "stn5");
        priketleriKaydir("stn3", "stn4");
        priketleriKaydir("stn2", "stn3");
        priketleriKaydir("stn1", "stn2");
        UyariAc();
        CheckGameOver();
        YeniPriketYukle(PlayerPrefs.GetInt("Skor"));
    }
    /// <summary>
    /// Writes every cell of stn1..stn8 under keys built from row index i (0..7) and cell j, e.g.
    /// row index 2, cell 5 becomes "KayitTag25"; the active flag is stored as bool.ToString() text.
    /// </summary>
    public void OyunKaydet()
    {
        for (int i = 0; i < 8; i++)
        {
            GameObject satir = GameObject.FindGameObjectWithTag("stn" + (i+1));
            for (int j = 0; j < priketSatirSayi; j++)
            {
                PlayerPrefs.SetString("KayitTag" + i + j, satir.transform.GetChild(j).gameObject.tag);
                PlayerPrefs.SetString("KayitAktif" + i + j, satir.transform.GetChild(j).gameObject.activeSelf.ToString());
                PlayerPrefs.SetString("KayitPrikettekiSayi" + i + j, satir.transform.GetChild(j).GetChild(0).GetComponent<TextMesh>().text);
            }
        }
    }
    /// <summary>
    /// Rebuilds the board from the keys OyunKaydet wrote, then checks it for game over.
    /// </summary>
    public void OyunYukle()
    {
        
        for (int i = 0; i < 8; i++)
        {
            GameObject satir = GameObject.FindGameObjectWithTag("stn" + (i+1));
            for (int j = 0; j < priketSatirSayi; j++)
            {
                // Labels are cleared first; only Priket cells get their saved number back.
                satir.transform.GetChild(j).GetChild(0).GetComponent<TextMesh>().text = string.Empty;

                // Each known tag selects its material; a cell whose saved tag matches none of them
                // keeps its current tag, material and active state.
                if (PlayerPrefs.GetString("KayitTag" + i + j) == "Priket")
                {                    
                    satir.transform.GetChild(j).gameObject.tag = PlayerPrefs.GetString("KayitTag" + i + j);                    
                    satir.transform.GetChild(j).gameObject.GetComponent<Renderer>().material = materials[0];                    
                    // bool.Parse reads the "True" or "False" text that OyunKaydet stored.
                    satir.transform.GetChild(j).gameObject.SetActive(bool.Parse(PlayerPrefs.GetString("KayitAktif" + i + j)));                    
                    satir.transform.GetChild(j).GetChild(0).GetComponent<TextMesh>().text = PlayerPrefs.GetString("KayitPrikettekiSayi" + i + j);
                }
                else if (PlayerPrefs.GetString("KayitTag" + i + j) == "Tas")
                {                   
                    satir.transform.GetChild(j).gameObject.tag = PlayerPrefs.GetString("KayitTag" + i + j);
                    satir.transform.GetChild(j).gameObject.GetComponent<Renderer>().material = materials[1];                   
                    satir.transform.GetChild(j).gameObject.SetActive(bool.Parse(PlayerPrefs.GetString("KayitAktif" + i + j)));
                }
                else if (PlayerPrefs.GetString("KayitTag" + i + j) == "Satir")
                {
                    satir.transform.GetChild(j).gameObject.tag = PlayerPrefs.GetString("KayitTag" + i + j);
                    satir.transform.GetChild(j).gameObject.GetComponent<Renderer>().material = materials[2];
                    satir.transform.GetChild(j).gameObject.SetActive(bool.Parse(PlayerPrefs.GetString("KayitAktif" + i + j)));
                }
                else if (PlayerPrefs.GetString("KayitTag" + i + j) == "TopBuyut")
                {
                    satir.transform.GetChild(j).gameObject.tag = PlayerPrefs.GetString("KayitTag" + i + j);
                    satir.transform.GetChild(j).gameObject.GetComponent<Renderer>().material = materials[4];
                    satir.transform.GetChild(j).gameObject.SetActive(bool.Parse(PlayerPrefs.GetString("KayitAktif" + i + j)));
                }
                else if (PlayerPrefs.GetString("KayitTag" + i + j) == "TopKucult")
                {
                    satir.transform.GetChild(j).gameObject.tag = PlayerPrefs.GetString("KayitTag" + i + j);
                    satir.transform.GetChild(j).gameObject.GetComponent<Renderer>().material = materials[5];
                    satir.transform.GetChild(j).gameObject.SetActive(bool.Parse(PlayerPrefs.GetString("KayitAktif" + i + j)));
                }
                else if (PlayerPrefs.GetString("KayitTag" + i + j) == "TopKazan")
                {
                    satir.transform.GetChild(j).gameObject.tag = PlayerPrefs.GetString("KayitTag" + i + j);
                    satir.transform.GetChild(j).gameObject.GetComponent<Renderer>().material = materials[6];
                    satir.transform.GetChild(j).gameObject.SetActive(bool.Parse(PlayerPrefs.GetString("KayitAktif" + i + j)));
                }
                else if (PlayerPrefs.GetString("KayitTag" + i + j) == "TopKotu")
                {
                    satir.transform.GetChild(j).gameObject.tag = PlayerPrefs.GetString("KayitTag" + i + j);
                    satir.transform.GetChild(j).gameObject.GetComponent<Renderer>().material = materials[7];
                    satir.transform.GetChild(j).gameObject.SetActive(bool.Parse(PlayerPrefs.GetString("KayitAktif" + i + j)));
                }               
            }
        }
        CheckGameOver();
    }
    
    /// <summary>
    /// Singleton set in Awake; Joystick reaches OyunuIlerlet through it.
    /// </summary>
    public static GM instance = null;

    /// <summary>
    /// Flips between "turkce" and "ingilizce", with any other value becoming "turkce", then
    /// reloads; because Reset clears GameOver, the reloaded scene starts a fresh board.
    /// </summary>
    public void DilDegistir()
    {
        if(PlayerPrefs.GetString("Dil") == "turkce")
        {
            PlayerPrefs.SetString("Dil", "ingilizce");

        }
        else
        {
            PlayerPrefs.SetString("Dil", "turkce");
        }
        Reset();
    }
}
