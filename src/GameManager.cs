/*
 * Runs the game's flow as one coroutine. The player walks from a start to an end position and a
 * prompt appears, then the routine waits for any key. It fades out the prompt and credits, and
 * play runs until every enemy is gone. The ending brings back the credits, music and an Escape
 * prompt. Other scripts read its static instance and the gameHasStarted and eyesActive flags to
 * know when to act.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;


    public bool gameHasStarted;
    public bool eyesActive;
    public Transform playerStarPos;
    public Transform playerEndPos;
    public Player player;
    public List<Enemy> enemies;
    public TextMeshProUGUI scoreLabel;
    public GameObject endingUI;
    public GameObject pressEsc;
    public GameObject scoreUI;
    public GameObject creditsUI;
    public GameObject pressAnyKeyUI;
    public AudioClip endingMusic;
    public AudioSource musicSource;
    [SerializeField] GameObject haveYouSeen;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        StartCoroutine(UpdateRoutine());
    }

    private void Update()
    {
        // Escape quits during the intro and reloads scene 0 once play has started.
        if (Keyboard.current.escapeKey.wasReleasedThisFrame)
        {
            if (!gameHasStarted)
            {
                Application.Quit();
            }
            else
            {
                SceneManager.LoadScene(0);
            }
        }

        // Keeps both prompts following the player on the ground plane at height 1.
        haveYouSeen.transform.position = new Vector3(player.transform.position.x, 1f, player.transform.position.z);  
        endingUI.transform.position = new Vector3(player.transform.position.x, 1f, player.transform.position.z);
    }


    IEnumerator UpdateRoutine()
    {
        gameHasStarted = false;
        eyesActive = false;
        scoreUI.SetActive(false);
        creditsUI.SetActive(false);
        endingUI.SetActive(false);
        pressAnyKeyUI.SetActive(false);
        pressEsc.SetActive(false);
        player.transform.position = playerStarPos.position;

        player.charAgent.SetDestination(playerEndPos.position);
        yield return new WaitForSeconds(2);
        haveYouSeen.GetComponentInChildren<Animator>().SetTrigger("HaveYouSeen");
        yield return new WaitForSeconds(1);
        pressAnyKeyUI.SetActive(true);

        creditsUI.SetActive(true);

        // Polls once per frame until any key goes down; yield return 1 just waits a frame.
        while (true)
        {
            if (Keyboard.current.anyKey.wasPressedThisFrame)
            {
                haveYouSeen.SetActive(false);
                break;
            }
            yield return 1;
        }
        
        // Enemies begin their exclamation and patrol as soon as a key is pressed, four seconds
        // before gameHasStarted starts the doors' timers.
        eyesActive = true;
        var prevColor = pressAnyKeyUI.GetComponent<TextMeshProUGUI>().color;
        LeanTween.value(pressAnyKeyUI, 
            f => { pressAnyKeyUI.GetComponent<TextMeshProUGUI>().color = f; }, 
            prevColor, new Color(prevColor.r, prevColor.g, prevColor.b, 0), 0.2f).setOnComplete(() =>{
                pressAnyKeyUI.SetActive(false);
            });
            
                

        // The credit labels are captured here so the ending can fade the same ones back in, after
        // each is deactivated when its fade finishes.
        var credits = creditsUI.GetComponentsInChildren<TextMeshProUGUI>().ToList();
        credits.ForEach(c =>
        {
            var prevColor = c.GetComponent<TextMeshProUGUI>().color;
            LeanTween.value(c.gameObject,
                f => { c.GetComponent<TextMeshProUGUI>().color = f; },
                prevColor, new Color(prevColor.r, prevColor.g, prevColor.b, 0), 0.2f).setOnComplete(() => {
                    c.gameObject.SetActive(false);                
                });
        });

        yield return new WaitForSeconds(0.2f);
        creditsUI.SetActive(false);
        scoreUI.SetActive(true);
        
        yield return new WaitForSeconds(4);
        gameHasStarted = true;
        player.charAgent.isStopped = true;
        while (true)
        {
            // Destroyed enemies compare equal to null, so this prunes them. The score total is
            // fixed at four, e.g. with three enemies left the label reads 1/4.
            enemies.RemoveAll(o => o == null);
            if (enemies.Count == 0)
                break;

            scoreLabel.text = (4-enemies.Count) + "/" + 4;
            yield return 1;
        }
                
        credits.ForEach(c =>
        {
            var prevColor = c.GetComponent<TextMeshProUGUI>().color;
            LeanTween.value(c.gameObject,
                f => { c.GetComponent<TextMeshProUGUI>().color = f; },
                prevColor, new Color(prevColor.r, prevColor.g, prevColor.b, 1), 0.2f).setOnStart(() => {
                    c.gameObject.SetActive(true);                
                });
        });
        musicSource.clip = endingMusic;
        musicSource.Play();

        scoreUI.SetActive(false);
        creditsUI.SetActive(true);
        endingUI.SetActive(true);
        pressEsc.SetActive(true);
    }
}
