/*
 * Gives the sister a second jump. When she touches a collider on an object named Brother and
 * canJump is true, it runs one CC2D move with the jump flag set and replays the brother's star
 * animation from its first frame.
 */
using UnityEngine;

public class TwoJump : MonoBehaviour
{
    private GameObject sister;
    private GirlMove sisMove;
    private CC2D cc;
    public bool m_FacingRight;
    public Animator animator ;
    public bool canJump;
    // Start is called before the first frame update
    void Start()
    {
        canJump = true;
        sister = gameObject;
        sisMove = sister.GetComponent<GirlMove>();
        // cc is taken from GirlMove in Start, so GirlMove must already be on this object.
        cc = sisMove.cc;
        animator = GameObject.Find("Brother").transform.Find("Star").GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Brother" && canJump)
        {            
            // twoJump is set only around this single Move call. GameController resets canJump on
            // every physics step, making it false while scale is between 4 and 8.
            cc.twoJump = true;
            cc.Move(sisMove.move, true);
            animator.Play("StarFlatten", 0, 0f);
            cc.twoJump = false;
        }
    }
}
