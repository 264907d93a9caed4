/*
 * Runs a shrinking light mechanic around a single scale value. Scale starts at 32, loses a fixed
 * amount on each physics step, grows when a heart is collected and drops on damage. Update maps
 * scale onto the mask size and the Light2D radius. The thresholds 8 and 4 decide when the
 * brother's dying animation plays, when TwoJump is blocked and when the game-over sequence runs.
 * Other scripts reach this object through the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    // Start is called before the first frame update
    public int totalHeart;
    public int totalDamage;
    public Text heartNum;
    public Text damageNum;
    public GameObject gameOverPanel;
    public GameObject succeedPanel;
    /// <summary>
    /// Instance stays null until this component's Start has run.
    /// </summary>
    public static GameController Instance;
    public GameObject brother;
    public GameObject MaskBro;
    public float scale;
    public GameObject character;
    private GameObject deadMask;
    public Animator animBrother;
    public GameObject pointLight;
    public GameObject starBro;
    public GameObject sisterReal;

    void Start()
    {
        Instance = this;
        scale = 32f;//最开始缩放倍率设置
    }

    // Update is called once per frame
    void Update()
    {
        //以缩放倍率来设置mask的大小
        if (scale > 8f)
        {
            MaskBro.GetComponent<Transform>().localScale = new Vector3(scale, scale, 1);
        }
        if (scale <= 8f)
        {
            // At or below 8, the mask collapses to zero size instead of showing at a small scale.
            MaskBro.GetComponent<Transform>().localScale = new Vector3(0, 0, 1);
        }
        //点光源的半径大小随着倍率不断减小
        pointLight.GetComponent<UnityEngine.Rendering.Universal.Light2D>().pointLightOuterRadius = scale / 5.7f;
    }
    private void FixedUpdate()
    {
        LosingScale();
    }

    //倍率随着游戏时间减小
    public void LosingScale()
    {
        if (scale >= 8f)
        {
            // At 0.0025 per step and Unity's default 50 steps per second, scale falls by 0.125 per
            // second, so going from 32 to 8 takes about 192 seconds.
            scale -= 0.0025f;          
        }
        // The decrement above stops once scale drops below 8, so the passive loss alone settles
        // just under 8 and keeps this dying branch active.
        if(scale <= 8f && scale >= 4f)
        {
            animBrother.speed = 0.5f;
            animBrother.SetBool("isDie", true);
            starBro.GetComponent<SpriteRenderer>().enabled = false;
            if (sisterReal.GetComponent<TwoJump>())
            {
                sisterReal.GetComponent<TwoJump>().canJump = false;
            }
        }
        if(scale > 8f)
        {
            if (sisterReal.GetComponent<TwoJump>())
            {
                sisterReal.GetComponent<TwoJump>().canJump = true;
            }
        }
    }
    //吃到心
    public void UpdateTotalHeart()
    {
        // A heart adds 4, for example turning 7.99 into 11.99, which also undoes the dying state.
        scale += 4f;
        if (scale > 8f)
        {
            animBrother.speed = 1f;
            animBrother.SetBool("isDie", false);
            starBro.GetComponent<SpriteRenderer>().enabled = true;
        }
    }
    //遇到怪物
    public void UpdateTotalDamage()
    {
        // For example, a scale of 5 becomes 3, skips the dying branch and reaches DieEvent.
        if(scale >= 4f)
        {
            scale -= 2;
        }
        if (scale <= 8f && scale >= 4f)
        {
            animBrother.speed = 0.5f;
            animBrother.SetBool("isDie", true);
            starBro.GetComponent<SpriteRenderer>().enabled = false;
        }
        else if (scale < 4f)
        {
            DieEvent();
        }
    }
    //解密通关
    public void Succeed()
    {
        transform.Find("PassSound").GetComponent<AudioSource>().Play();
        succeedPanel.SetActive(true);
    }
    //扮演死亡后的高亮显示层级
    public void ShowGameOverPanel()
    {
        Vector3 position = GameObject.Find("Sister").transform.position;
        // The prefab is loaded by name from Resources and kept in deadMask, so RestartLevel can
        // destroy it before reloading.
        deadMask = Instantiate(Resources.Load<GameObject>("SpriteMaskSis"), position, Quaternion.identity);
        gameOverPanel.SetActive(true);
    }
    public void RestartLevel(string levelName)
    {
        Destroy(deadMask);
        SceneManager.LoadScene(levelName);
    }
    //死亡事件的调用
    public void DieEvent()
    {
        transform.Find("OverSound").GetComponent<AudioSource>().Play();
        ShowGameOverPanel();
        character.SetActive(false);
    }
    public void Close()
    {
        Application.Quit();
    }
}
