/*
 * Sits on the sister and hands control to the brother after the switch button is pressed. Update
 * requires a frame-counted cooldown, a GirlMove component, a GameController scale above 8 and
 * canSwitch. If TwoJump is present, it reattaches the brother as a follower and strips the TwoJump
 * setup. Otherwise it gives the brother BrotherMove and SwitchSister, points the camera at him and
 * removes this component. SwitchSister performs the reverse hand-off, so the two scripts take
 * turns being attached.
 */
using UnityEngine;
using Cinemachine;
using UnityEngine.UI;
public class SwitchBrother : MonoBehaviour
{
    public GameObject brother;
    private GameObject sister;
    private Transform brotherTrans;
    public float pauseTime;   //持续时间
    private CinemachineVirtualCamera currentVcam;
    private GameObject gameController;
    private CC2D cc2d;
    private Animator animator;
    public bool canSwitch;
    public bool isBtnSwitch; 
    // Start is called before the first frame update
    void Start()
    {
        brother = GameObject.Find("Brother");
        sister = GameObject.Find("Sister");
        gameController = GameObject.Find("GameController");
        brotherTrans = brother.GetComponent<Transform>();
        currentVcam = GameObject.Find("CM vcam1").GetComponent<CinemachineVirtualCamera>();
        cc2d = sister.GetComponent<CC2D>();
        // pauseTime counts frames, not seconds: Update subtracts 1 per frame, so 30 reaches -1
        // after 31 frames.
        pauseTime = 30;
        animator = gameObject.GetComponent<Animator>();
        canSwitch = true;
        Button BtnSwitch = GameObject.Find("BtnSwitch").GetComponent<Button>();
        // The click only sets a flag, which stays set until an Update finds every other condition
        // true.
        BtnSwitch.onClick.AddListener(() => { isBtnSwitch = true;Debug.Log("switch"); });
    }

    // Update is called once per frame
    void Update()
    {
        pauseTime -= 1;
        if (isBtnSwitch && pauseTime < 0 && gameObject.GetComponent<GirlMove>() != null && gameController.GetComponent<GameController>().scale > 8f && canSwitch)
        {
            isBtnSwitch = false;
            pauseTime = 30;
            // TwoJump is added by SwitchSister.DelBrother, so its presence selects the path that
            // undoes that setup. In that path, neither the camera nor this component changes.
            if (gameObject.GetComponent<TwoJump>())
            {
                AddBrother1();
                DelSister1();
            }
            else
            {
                AddBrother();
                DelSister();
            }
            if (animator)
            {
                animator.SetFloat("Speed", 0);
            }
        }

    }
    private void AddBrother()
    {
        
        if (brother.GetComponent<BrotherMove>()== null)
        {
            brother.AddComponent<BrotherMove>();
        }

        if (brother.GetComponent<SwitchSister>() == null )
        {
            brother.AddComponent<SwitchSister>();
        }
        // Facing is copied from BrotherFollowing before that component is destroyed, so the
        // brother keeps his direction.
        brother.GetComponent<BrotherMove>().m_FacingRight = brother.GetComponent<BrotherFollowing>().m_FacingRight;
        Destroy(brother.GetComponent<BrotherFollowing>());
        brother.GetComponent<SpriteRenderer>().enabled = true;
        brother.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1,1);
        currentVcam.Follow = brother.transform;
        
        brother.transform.SetParent(GameObject.Find("Character").transform);
        if (this.GetComponent<Rigidbody2D>().bodyType != RigidbodyType2D.Kinematic)
        {
            this.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        }
    }

    private void DelSister()
    {
        sister.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;              
        if (gameObject.GetComponent<GirlMove>().sisterTurn)
        {
            gameObject.GetComponent<GirlMove>().sisterTurn = false;
        } 
        // An alpha of 127/255, about 0.5, dims the sister while the brother is controlled.
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1,127/255f);
        if (gameObject.GetComponentInParent<FollowSister>())
        {
            Destroy(gameObject.GetComponentInParent<FollowSister>());
        }                       
        // This component removes itself last, and SwitchSister.AddSister adds a fresh one when
        // control returns.
        Destroy(gameObject.GetComponent<SwitchBrother>());
    }

    private void AddBrother1()
    {
        brother.AddComponent<FollowSister>();     
        // Parenting to Sister first makes the local offset (-2.5, 2.5) relative to her.
        // Reparenting under Character then keeps that world position, because SetParent preserves
        // world position by default.
        brother.transform.SetParent(GameObject.Find("Sister").transform);
        brother.transform.localScale = new Vector3(1, 1, 1);
        brother.transform.localPosition = new Vector3(-2.5f, 2.5f, 0);
        brother.transform.SetParent(GameObject.Find("Character").transform);
    }

    private void DelSister1()
    {
        // This removes the trigger circle added by SwitchSister.DelBrother, and the TwoJump check
        // below removes its partner, so both are rebuilt on the next hand-off.
        if (brother.GetComponent<CircleCollider2D>())
        {
            Destroy(brother.GetComponent<CircleCollider2D>());
        }
        if (gameObject.GetComponent<TwoJump>())
        {
            Destroy(gameObject.GetComponent<TwoJump>());
        }
    }

}
