using UnityEngine;

/// <summary>
/// The game's words, by the index GM reads them at. PlayerPrefs "Dil" "ingilizce" gives English;
/// anything else, the first run included, Turkish.
/// </summary>
public class Dil : MonoBehaviour
{
    public string[] kelimeler;

    static readonly string[] turkce = { "SEVİYE", "REKOR", "SKOR", "PUAN", "DEVAM", "YENİDEN BAŞLA", "ÇIKIŞ", "SIFIRLA", "TEKRAR OYNA", "REKLAM İZLE", "BAŞLANGIÇ", "SKOR TABLOSU", "DİL", "ENGLISH", "USD" };
    static readonly string[] ingilizce = { "LEVEL", "BEST", "SCORE", "POINTS", "RESUME", "RESTART", "QUIT", "RESET", "PLAY AGAIN", "WATCH AD", "START AT", "LEADERBOARD", "LANGUAGE", "TÜRKÇE", "USD" };

    private void Awake()
    {
        kelimeler = PlayerPrefs.GetString("Dil") == "ingilizce" ? ingilizce : turkce;
    }
}
