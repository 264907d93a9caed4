/*
 * Runs one conversation from a text asset, one line per text line, and freezes whichever character
 * is playable until it ends. Awake loads the lines and each enable shows the first. Update then
 * advances every 5 s or on a touch, flipping the bubble side per line. After the last line,
 * passDialog hands control back and hides the object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialog : MonoBehaviour
{
    [Header("UI组件")]
    public Text textLabel;

    [Header("文本文件")]
    public TextAsset textFlie;

    public int index;
    float lastMoment;
    GameObject sister;
    GameObject brother;
    bool isBrother;
    Transform dialogUI;
    Transform text;
    GameController gameController;

    List<string> textList = new List<string>();
    bool touchCD = true;

    void Awake()
    {
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
        GetTextFromFile(textFlie);
        lastMoment = Time.time;
        index = 0;
    }

    private void OnEnable()
    {
        // Each enable shows textList[index] straight away; passDialog resets index to 0 when
        // finishing, so re-enabling restarts. Unity runs Start on the first enable only, so the
        // 5 s clock and the freeze restart here too.
        textLabel.text = textList[index];
        index++;
        lastMoment = Time.time;
        Start();
    }

    void Start()
    {
        sister = GameObject.Find("Sister");
        brother = GameObject.Find("Brother");
        // Brother is checked first: whichever of the two carries its movement script is frozen
        // here and released in passDialog.
        if (brother.GetComponent<BrotherMove>() != null)
        {
            isBrother = true;
            brother.GetComponent<BrotherMove>().canMove = false;
            brother.GetComponent<SwitchSister>().canSwitch = false;
        }
        else if (sister.GetComponent<GirlMove>() != null)
        {
            isBrother = false;
            sister.GetComponent<GirlMove>().canMove = false;
            sister.GetComponent<SwitchBrother>().canSwitch = false;
        }

        // Relies on child order: the bubble is the second to last child, its text the last.
        dialogUI = gameObject.transform.GetChild(transform.childCount - 2);
        text = gameObject.transform.GetChild(transform.childCount - 1);
    }
    private void FixedUpdate()
    {
        // Grows GameController.scale by 0.0025 per physics step for as long as the dialog is
        // active.
        gameController.scale += 0.0025f;
    }

    void Update()
    {
        // touchCD blocks touches for 0.5 s after any advance, timed or touched, so one held touch
        // does not skip several lines.
        if (Time.time > lastMoment + 5 || (Input.touchCount > 0 && touchCD))
        {
            passDialog();
            touchCD = false;
            Invoke("changeTouchCD", 0.5f);
        }
    }

    void GetTextFromFile(TextAsset file)
    {
        textList.Clear();
        index = 0;

        var lineData = file.text.Split('\n');
        foreach (var line in lineData)
        {
            textList.Add(line);
        }
    }

    void passDialog()
    {
        if (index == textList.Count)
        {
            if (isBrother)
            {
                brother.GetComponent<BrotherMove>().canMove = true;
                brother.GetComponent<SwitchSister>().canSwitch = true;
            }
            else
            {
                sister.GetComponent<GirlMove>().canMove = true;
                sister.GetComponent<SwitchBrother>().canSwitch = true;
            }
            gameObject.SetActive(false);
            index = 0;
            return;
        }
        lastMoment = Time.time;
        textLabel.text = textList[index];
        // Quaternion y is 0 at Euler(0,0,0) and 1 at Euler(0,180,0), so the bubble and text swap
        // sides on each line.
        if (dialogUI.rotation.y == 0)
        {
            dialogUI.rotation = Quaternion.Euler(0, 180, 0);
            text.localPosition = new Vector3(-55, 314, 0);
        }
        else
        {
            dialogUI.rotation = Quaternion.Euler(0, 0, 0);
            text.localPosition = new Vector3(-193, 314, 0);
        }
        index++;
    }

    void changeTouchCD()
    {
        touchCD = true;
    }
}
