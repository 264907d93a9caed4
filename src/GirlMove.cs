/*
 * Drives the sister from the joystick and the jump button, and handles animation, damage, riding
 * and level triggers. Update reads input into move and jump only while sisterTurn is set, updates
 * animator parameters and counts down invincibility. FixedUpdate passes move and jump to the CC2D
 * component unless the hurt lock is on. Contacts and triggers add to GameController's damage
 * total, call hurt for knockback, reparent her onto platforms and cars and back under Character,
 * and enable the ending launchers. isInvincible and invincibleTimer are reset by Update's
 * countdown, and isHurt by the delayed changeHurt.
 */
using UnityEngine;
using UnityEngine.UI;

public class GirlMove : MonoBehaviour
{
    public CC2D cc;
    public float speed = 4f;
    Animator anim;

    public float move;
    public bool jump;

    Rigidbody2D rigid;
    public GameObject GroundCheck;
    public GameObject EnemyPoint;
    public GameObject Girl;
    /// <summary>
    /// Seconds of invincibility left. Every hit sets it to 2, and Update restores it to 2 when it
    /// runs out.
    /// </summary>
    float invincibleTimer = 2f;
    bool isInvincible;

    public bool canMove;
    public bool isHurt;
    public bool sisterTurn;

    public SoundEffect _soundEffect;

    public GoodEndingLaunch goodEndingLaunch;
    public BadEndingLaunch badEndingLaunch;

    public Joystick joystick;

    /// <summary>
    /// Set by the BtnJump click listener and consumed by Update, so one click gives jump = true for
    /// a single Update.
    /// </summary>
    public bool btnJump;

    void Start()
    {
        GroundCheck = GameObject.Find("GroundCheck");
        EnemyPoint = GameObject.Find("HeadCheck");
        Girl = gameObject;
        _soundEffect = gameObject.GetComponent<SoundEffect>();
        cc = GetComponent<CC2D>();
        rigid = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        canMove = true;
        sisterTurn = true;
        joystick = GameObject.Find("Variable Joystick").GetComponent<Joystick>();
        GameObject.Find("BtnJump").GetComponent<Button>().onClick.AddListener(delegate
        {
            btnJump = true;
        });
    }

    void Update()
    {
        if (sisterTurn)
        {
            move = joystick.Horizontal;
            if (btnJump)
            {
                jump = true;
                btnJump = false;
            }
            else
            {
                jump = false;
            }
        }
        else
        {
            move = 0;
            jump = false;
        }
        // Keeps the unscaled joystick value for the Speed parameter. For example, joystick -0.5
        // gives Speed 0.5 and move -2 with speed 4.
        float speedNotSign = move;
        move *= speed;
        anim.SetFloat("Speed", Mathf.Abs(speedNotSign));

        Vector2 girlVelocity = rigid.velocity;

        // When grounded, both flags are cleared. When rising, isJump is set and SisterJump is
        // played. When falling, isDown is set. An airborne vertical velocity of exactly 0 clears
        // both.
        if (cc.isGounded == true)
        {
            anim.SetBool("isJump", false);
            anim.SetBool("isDown", false);
            anim.speed = 0.3f;
        }
        else if (girlVelocity.y > 0)
        {
            anim.SetBool("isJump", true);
            anim.SetBool("isDown", false);
            anim.Play("SisterJump");
            anim.speed = 0.3f;
        }
        else if (girlVelocity.y < 0)
        {
            anim.SetBool("isJump", false);
            anim.SetBool("isDown", true);
        }
        else
        {
            anim.SetBool("isJump", false);
            anim.SetBool("isDown", false);
        }

        // After 2 seconds the pink tint is reset to white and the timer is re-armed for the next
        // hit.
        if (isInvincible == true)
        {
            invincibleTimer -= Time.deltaTime;
            if (invincibleTimer <= 0)
            {
                Girl.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                isInvincible = false;
                invincibleTimer = 2f;
            }
        }
    }

    // 움직일때
    public void FixedUpdate()
    {
        // No cc.Move call is made until changeHurt runs, one second after a hit.
        if (isHurt)
        {
            return;
        }
        if (canMove == true)
        {
            cc.Move(move, jump);
        }
    }

    // 부딛혔을 때
    public void OnCollisionStay2D(Collision2D other)
    {
        // One check covers every tag below. Each hit branch calls hurt, which sets isInvincible,
        // so contacts in the following 2 seconds are ignored.
        if (isInvincible) { return; }

        if (other.gameObject.tag == "Spike")
        {
            GameController.Instance.totalDamage++;

            hurt(other.gameObject);
            GameController.Instance.UpdateTotalDamage();
        }
        if (other.gameObject.tag == "Enemy")
        {
            // Hurts only when the object found as HeadCheck is higher than GroundCheck. For
            // example, 1.2 against 0.4 gives 0.8 > 0.
            if (EnemyPoint.transform.position.y - GroundCheck.transform.position.y > 0f)
            {
                hurt(other.gameObject);

                GameController.Instance.totalDamage += 1;
                isInvincible = true;
                invincibleTimer = 2f;
                Girl.GetComponent<SpriteRenderer>().color = new Color(1, 200 / 255f, 200 / 255f, 1);
                GameController.Instance.UpdateTotalDamage();
            }
        }
        if (other.gameObject.tag == "Stone")
        {
            // Only stones with a Dynamic body hurt; Kinematic or Static stones do nothing here.
            if (other.gameObject.GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Dynamic)
            {
                hurt(other.gameObject);

                GameController.Instance.totalDamage += 1;
                isInvincible = true;
                invincibleTimer = 2f;
                Girl.GetComponent<SpriteRenderer>().color = new Color(1, 200 / 255f, 200 / 255f, 1);
                GameController.Instance.UpdateTotalDamage();
            }
        }
        if (other.gameObject.tag == "Car")
        {
            // A hit counts only when the car's first child is above GroundCheck; otherwise nothing
            // happens in this branch.
            if ((other.gameObject.transform.GetChild(0).position.y - GroundCheck.transform.position.y) > 0f)
            {
                hurt(other.gameObject);

                // Damage is added only when this object has a direct child named Sister, but
                // UpdateTotalDamage runs either way.
                if (gameObject.transform.Find("Sister"))
                {
                    GameController.Instance.totalDamage += 1;
                }
                GameController.Instance.UpdateTotalDamage();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the hurts wait out invincibility; riding, Succeed, the ending areas and the Heart
        // sound do not.
        // The Closet damages her without knockback or the hurt lock.
        if (other.gameObject.tag == "Closet" && !isInvincible)
        {
            GameController.Instance.totalDamage++;
            isInvincible = true;
            invincibleTimer = 2f;
            Girl.GetComponent<SpriteRenderer>().color = new Color(1, 200 / 255f, 200 / 255f, 1);
            GameController.Instance.UpdateTotalDamage();
        }

        // The component is removed after the controller is told. The rest of this method still
        // runs, because Destroy takes effect after the current frame's updates.
        if (other.gameObject.tag == "Succeed")
        {
            GameController.Instance.Succeed();
            if (GetComponent<GirlMove>())
            {
                Destroy(GetComponent<GirlMove>());
            }
        }

        // While parented to a platform or car, her transform moves with it. OnTriggerExit2D puts
        // her back under the object named Character.
        if (other.gameObject.tag == "Platform")
        {
            gameObject.transform.SetParent(other.transform);
        }

        if (other.gameObject.tag == "Car")
        {
            gameObject.transform.SetParent(other.transform);
        }

        if (other.gameObject.tag == "CarStop")
        {
            gameObject.transform.SetParent(other.transform);
        }
        // This runs after the reparenting above, using the same first-child test as the collision
        // branch.
        if (other.gameObject.tag == "Car" && !isInvincible)
        {
            if ((other.gameObject.transform.GetChild(0).position.y - GroundCheck.transform.position.y) > 0f)
            {
                hurt(other.gameObject);

                if (gameObject.transform.Find("Sister"))
                {
                    GameController.Instance.totalDamage++;
                }
                GameController.Instance.UpdateTotalDamage();
            }
        }

        // These two areas are matched by object name, not by tag.
        if (other.gameObject.name == "GoodEndingArea")
        {
            goodEndingLaunch.enabled = true;
        }

        if (other.gameObject.name == "BadEndingArea")
        {
            badEndingLaunch.enabled = true;
        }
        if (other.gameObject.tag == "Heart")
        {
            _soundEffect.playonce(1);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Platform")
        {
            gameObject.transform.SetParent(GameObject.Find("Character").transform);
        }

        if (collision.gameObject.tag == "Car")
        {
            gameObject.transform.SetParent(GameObject.Find("Character").transform);
        }

        if (collision.gameObject.tag == "CarStop")
        {
            gameObject.transform.SetParent(GameObject.Find("Character").transform);
        }
    }

    /// <summary>
    /// Applies knockback and starts both locks: isHurt for one second through Invoke, and
    /// invincibility for two seconds through Update. The push is 5 units per second straight away
    /// from the other object's origin; for example, her at (2,0) and a spike at (0,0) gives
    /// velocity (5,0). It does not add damage, so callers do that.
    /// </summary>
    void hurt(GameObject other)
    {
        isHurt = true;
        Invoke("changeHurt", 1f);
        _soundEffect.playonce(0);
        Vector3 collisionNormal = (Girl.transform.position - other.transform.position).normalized;

        Girl.GetComponent<Rigidbody2D>().velocity = collisionNormal * 5;
        isInvincible = true;
        invincibleTimer = 2f;
        Girl.GetComponent<SpriteRenderer>().color = new Color(1, 200 / 255f, 200 / 255f, 1);
    }
    /// <summary>
    /// Toggles isHurt. hurt's one-second Invoke uses it to turn the lock back off.
    /// </summary>
    void changeHurt()
    {
        isHurt = !isHurt;
    }
}
