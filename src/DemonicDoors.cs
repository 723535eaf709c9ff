/*
 * Shows a door that opens once the four eye objects all report their DemonicEye as closed, and
 * ends the level when a hero standing in its trigger presses the start key. The trigger callbacks
 * set active while a hero is inside. Update reads that flag to show a highlight sprite and the QTE
 * prompt, and sets start on the key press, after which the OutroWin scene is loaded.
 */
using Jalleren;
using UnityEngine;
using UnityEngine.SceneManagement;



[System.Serializable]
public class EyeSprites
{
    public Sprite closed;
}


public class DemonicDoors : QTEKeys
{
    public DoorState state;
    public DoorSprites doorSprites;
    public Eyes eyes;

    private bool active;
    private bool start;
    public GameObject activeSprite;
    private SpriteRenderer activeSpriteRenderer;

    public string startKey="E";
    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = doorSprites.closed;
        activeSpriteRenderer = activeSprite.GetComponent<SpriteRenderer>();

    }

    void Update()
    {
        
        if (state == DoorState.closed)
        {
            GetComponent<SpriteRenderer>().sprite = doorSprites.closed;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = doorSprites.open;
        }


        // Every eye must be closed; until then the prompt and highlight are left as they are.
        if (        eyes.bat.GetComponent<DemonicEye>().state == EyeState.closed
                 && eyes.slag.GetComponent<DemonicEye>().state == EyeState.closed
                 && eyes.monkey.GetComponent<DemonicEye>().state == EyeState.closed
                 && eyes.boss.GetComponent<DemonicEye>().state == EyeState.closed)
        {
            setState(DoorState.open);
            if (active)
            {
                activeSpriteRenderer.enabled = true;
                // startKey must name a KeyCode member, such as "E", or Enum.Parse throws.
                if (Input.GetKeyDown((KeyCode)System.Enum.Parse(typeof(KeyCode), startKey)))
                {
                    start = true;
                }
                QTEDraw("action");
            }
            else
            {
                activeSpriteRenderer.enabled = false;
                QTEDraw("");
            }
        }
        if (start)
        {
            Debug.Log("You won");
            SceneManager.LoadScene("OutroWin");

            activeSpriteRenderer.enabled = false;
            active = false;
        }
    }

    private void setState(DoorState state)
    {
        this.state = state;

    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<Hero>() != null)
        {
            // Once start is set, entering or leaving no longer changes active.
            if (!start)
                active = true;

        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<Hero>() != null)
        {
            if (!start)
                active = false;
        }
    }
}
