/*
 * Sits on the brother and hands control back to the sister. This needs a button press, an expired
 * 30-frame countdown, a BrotherMove component and canSwitch. AddSister makes the sister dynamic,
 * followed by the camera and carrying SwitchBrother again. DelBrother then dims the brother, makes
 * him kinematic, gives him a trigger circle and adds TwoJump to the sister. Finally it removes
 * BrotherMove and this component.
 */
using UnityEngine;
using Cinemachine;
using UnityEngine.UI;
public class SwitchSister : MonoBehaviour
{
    public GameObject sister;
    private float pauseTime;
    private GameObject character;
    private CinemachineVirtualCamera currentVcam;
    private bool switchState;
    private float startTime, endTime;
    public bool canSwitch;
    public bool isBtnSwitch;
    // Start is called before the first frame update
    void Start()
    {
        sister = GameObject.Find("Sister");
        character = GameObject.Find("Character");
        currentVcam = GameObject.Find("CM vcam1").GetComponent<CinemachineVirtualCamera>();
        pauseTime = 30;
        
        canSwitch = true;
        switchState = true;  
        Button BtnSwitch = GameObject.Find("BtnSwitch").GetComponent<Button>();
        BtnSwitch.onClick.AddListener(() => { isBtnSwitch = true; Debug.Log("switch"); });
    }

    // Update is called once per frame
    void Update()
    {
       
        // The countdown keeps falling between presses, so after a long idle a press switches on
        // the next frame.
        pauseTime -= 1;
        if (isBtnSwitch && pauseTime < 0 && gameObject.GetComponent<BrotherMove>() != null && canSwitch)
        {
            
            isBtnSwitch = false;
            pauseTime = 30;
            // AddSister runs first so that the sister regains SwitchBrother and the camera before
            // DelBrother strips the brother.
            AddSister();
            DelBrother();
        }
    }
    //brother-->sister
    private void AddSister()
    {
        
        if (sister.GetComponent<GirlMove>().sisterTurn == false )
        {
            sister.GetComponent<GirlMove>().sisterTurn = true;
        }
        sister.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
        if (sister.GetComponent<SwitchBrother>() == null)
        {
            sister.AddComponent<SwitchBrother>();
        }
        sister.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        currentVcam.Follow = sister.transform;
    }
    //sister-->brother
    private void DelBrother()
    {
        
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 120/255f);
        gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        // A new trigger circle is added on every hand-off and destroyed by
        // SwitchBrother.DelSister1. Its offset and radius of 0.5 form the zone that TwoJump's
        // trigger check reacts to.
        CircleCollider2D circleCollider2D = gameObject.AddComponent<CircleCollider2D>();
        circleCollider2D.isTrigger = true;
        circleCollider2D.radius = 0.5f;
        circleCollider2D.offset = new Vector2(2.25f, -0.03f);
        sister.gameObject.AddComponent<TwoJump>();
        // BrotherMove's facing is read before it is destroyed below, so the sister starts facing
        // the same way.
        sister.gameObject.GetComponent<TwoJump>().m_FacingRight = gameObject.GetComponent<BrotherMove>().m_FacingRight;
        if (gameObject.GetComponent<BrotherMove>() != null)
        {
            Destroy(gameObject.GetComponent<BrotherMove>());
        }
        
        Destroy(gameObject.GetComponent<SwitchSister>());
    }
    //sister-->brother
    private void DelBrother1()
    {

        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 120/255f);
        gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        gameObject.AddComponent<FollowSister>();       
        gameObject.transform.SetParent(GameObject.Find("Sister").transform);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localPosition = new Vector3(-2.5f, 2.5f, 0);
        if (gameObject.GetComponent<BrotherMove>() != null)
        {
            Destroy(gameObject.GetComponent<BrotherMove>());
        }

        Destroy(gameObject.GetComponent<SwitchSister>());
    }
}
