/*
 * Turns pointer input on a UI pad into the launcher's aim and fires a volley of balls from it.
 * Dragging sets atici's angle and moves geciciTop to where a ray along that angle hits; releasing
 * sets atisSerbest, and FixedUpdate then spawns at most one ball per call, spaced by fireRate,
 * until Skor+1 have left. When no ball tagged Top, Top2 or Top3 is left, the round closes: Skor in
 * PlayerPrefs rises by one and GM.instance.OyunuIlerlet moves the board. Aiming, press and release
 * do nothing while any such ball exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Joystick : MonoBehaviour,IDragHandler, IPointerUpHandler, IPointerDownHandler
{
  

  private Image imgBg;
  private Image imgJoystick;
  
  private Vector3 vect = new Vector3(0,0);

  /// <summary>
  /// Horizontal pad value, within -1..1 after clamping.
  /// </summary>
  public float X;

    public TextMesh textMeshAtilanTopSayisi;
    public GameObject topPrefab;
    public bool atisSerbest = false;
    public int atisHizi = 1250;
    
    public Transform atici;
    public Transform geciciTop;
        


    /// <summary>
    /// Balls counted in the current volley, including the call that ends it.
    /// </summary>
    int atilanSayisi = 0;

    /// <summary>
    /// Earliest Time.time for the next shot; fireRate is the spacing in seconds.
    /// </summary>
    float nextFire = 1f;
    float fireRate = 0.02f;
    // Set when a volley ends; the round ends once its balls are gone.
    bool turBitiyor = false;
    private void Start()
  {
    imgBg = GetComponent<Image>();
    imgJoystick = transform.GetChild(1).GetComponent<Image>();
  }

  public virtual void OnDrag(PointerEventData ped)
  {
        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(imgBg.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            if(GameObject.FindGameObjectsWithTag("Top").Length == 0 && GameObject.FindGameObjectsWithTag("Top2").Length == 0 && GameObject.FindGameObjectsWithTag("Top3").Length == 0)
            {
                atici.GetChild(0).GetComponent<Renderer>().enabled = true;
                RaycastHit hit;

                // Scales the local point by the pad size, then vect.x = pos.x*2+1; e.g. pos.x of
                // -0.25 pad widths gives 0.5. Values past ±1 are clamped by normalizing, and y is
                // dropped.
                pos.x = (pos.x / imgBg.rectTransform.sizeDelta.x);
                pos.y = (pos.y / imgBg.rectTransform.sizeDelta.y);
                   
                    
                vect = new Vector3(pos.x * 2 + 1, 0, 0);
                vect = (vect.magnitude > 1.0f) ? vect.normalized : vect;

                //move joystick image to new position
                imgJoystick.rectTransform.anchoredPosition = new Vector3(vect.x * (imgBg.rectTransform.sizeDelta.x / 2), 0);
                //get value to player script
                X = vect.x;
                // X*100 is the angle in degrees; only angles strictly inside ±80 turn the
                // launcher, so beyond that the knob moves but the aim stays. Example: X 0.5 turns
                // it by -50 degrees about Z.
                if (X * 100 > -80 && X * 100 < 80)
                {
                    atici.transform.rotation = Quaternion.AngleAxis(-X * 100, Vector3.forward);
                    Ray ray = new Ray(atici.transform.position, Quaternion.AngleAxis(-X * 100, Vector3.forward) * Vector3.up);
                    Debug.DrawRay(ray.origin, ray.direction * 20f, Color.red);
                    // The preview ball moves only when the ray hits a collider.
                    if (Physics.Raycast(ray, out hit))
                    {
                        geciciTop.transform.position = hit.point;
                    }
                }
            }
            

        }


  }

  public virtual void OnPointerDown(PointerEventData ped)
  {
    // OnDrag runs first, but the rotation it sets is then replaced by identity, so a press aims
    // straight up until the next drag.
    OnDrag(ped);
            if (GameObject.FindGameObjectsWithTag("Top").Length == 0 && GameObject.FindGameObjectsWithTag("Top2").Length == 0 && GameObject.FindGameObjectsWithTag("Top3").Length == 0)
            {
                atici.transform.rotation = Quaternion.identity;
                atici.transform.GetChild(0).GetComponent<Renderer>().enabled = true;
                geciciTop.gameObject.SetActive(true);
                // Holds fire while the finger is down.
                atisSerbest = false;
            }
    }
  public virtual void OnPointerUp(PointerEventData ped)
    {
            if (GameObject.FindGameObjectsWithTag("Top").Length == 0 && GameObject.FindGameObjectsWithTag("Top2").Length == 0 && GameObject.FindGameObjectsWithTag("Top3").Length == 0)
            {
                atici.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                geciciTop.gameObject.SetActive(false);
                // Release starts the volley that FixedUpdate fires.
                atisSerbest = true;
                vect = Vector3.zero;
                imgJoystick.rectTransform.anchoredPosition = vect;
            }

        
  }
    void FixedUpdate()
    {
        // The round ends once: one ball more for the next volley, and the board moves down.
        if (turBitiyor && GameObject.FindGameObjectsWithTag("Top").Length == 0 && GameObject.FindGameObjectsWithTag("Top2").Length == 0 && GameObject.FindGameObjectsWithTag("Top3").Length == 0)
        {
            turBitiyor = false;
            PlayerPrefs.SetInt("Skor", PlayerPrefs.GetInt("Skor") + 1);
            textMeshAtilanTopSayisi.text = "x" + (PlayerPrefs.GetInt("Skor") + 1);
            textMeshAtilanTopSayisi.gameObject.SetActive(true);
            atici.gameObject.SetActive(true);
            GM.instance.OyunuIlerlet();
        }
        // The count rises before the check: with Skor 4, calls 1 to 5 fire five balls and the
        // sixth ends the volley.
        if (atisSerbest == true && Time.time > nextFire)
        {
            nextFire = Time.time + fireRate;
            atilanSayisi++;
            if (PlayerPrefs.GetInt("Skor") + 1 >= atilanSayisi)
            {
                Atis();
            }
            else
            {
                VerileriSifirla();
            }
        }
    }
    void Atis()
    {
        // Shows the balls still to come; with Skor 4 the first shot shows x4.
        textMeshAtilanTopSayisi.text = "x" + (PlayerPrefs.GetInt("Skor") + 1 - atilanSayisi).ToString();
        GameObject atisTop = Instantiate(topPrefab, new Vector3(atici.transform.position.x, atici.transform.position.y, 0), atici.transform.rotation);
        // Acceleration mode ignores the ball's mass.
        atisTop.GetComponent<Rigidbody>().AddForce(atisTop.transform.up * atisHizi, ForceMode.Acceleration);
        atici.gameObject.SetActive(true);
        geciciTop.transform.gameObject.SetActive(false);
    }
    /// <summary>
    /// Stops firing, hides the launcher, counter and preview until the round closes, and sets
    /// turBitiyor so FixedUpdate waits for the balls to clear.
    /// </summary>
    void VerileriSifirla()
    {
        textMeshAtilanTopSayisi.gameObject.SetActive(false);
        atici.gameObject.SetActive(false);
        geciciTop.transform.gameObject.SetActive(false);
        atisSerbest = false;
        atilanSayisi = 0;
        turBitiyor = true;
    }
}
