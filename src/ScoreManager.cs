/*
 * Places one score meter per subscribed player on the canvas, fills each with score divided by
 * ScoreToWin and gives the crown to the highest positive scorer. When the leader reaches
 * ScoreToWin it tints the BackgroundOverlay, hides the other players and loads a random scene
 * after 3.5 seconds. Players and meters share list indices because Subscribe adds to both lists
 * together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScoreManager : MonoBehaviour {

    [SerializeField]
    private float ScoreToWin = 0;

    [SerializeField]
    private Canvas myCanvas = null;

    [SerializeField]
    private GameObject [] scoreMeters;

    [SerializeField]
    private Vector2[] scoreLocations;

    [SerializeField]
    private Vector2 scoreScale;

    Player leader = null;

    List<Player> playerList = new List<Player>();
    List<GameObject> activeMeters = new List<GameObject>();

    private void Awake()
    {
        // Integer division before scaling: at 1920×1080, x is -240, -720, 240, 720 and y is 135 ×
        // -3.7 = -499.5, so slot 1 is leftmost, then 0, 2, 3.
        scoreLocations[0] = new Vector2(Screen.width / 8 * -1, Screen.height / 8 * -3.7f);
        scoreLocations[1] = new Vector2(Screen.width / 8 * -3, Screen.height / 8 * -3.7f);
        scoreLocations[2] = new Vector2(Screen.width / 8 * 1, Screen.height / 8 * -3.7f);
        scoreLocations[3] = new Vector2(Screen.width / 8 * 3, Screen.height / 8 * -3.7f);
    }
    void Start () {
		
	}
	
    public void Subscribe(Player p, int playerID)
    {
        playerList.Add(p);
        // With worldPositionStays false, the slot position becomes the meter's local offset on the
        // canvas.
        activeMeters.Add(Instantiate(scoreMeters[playerID], scoreLocations[playerID], Quaternion.identity));
        activeMeters[activeMeters.Count - 1].transform.SetParent(myCanvas.transform, false);
        // Scale follows screen width against 1920: at 960 wide meters are half scoreScale.
        activeMeters[activeMeters.Count - 1].transform.localScale = (scoreScale * Screen.width/1920f);
        Debug.Log("METERS: " + activeMeters[activeMeters.Count - 1]);
    }

    public void GetCanvas()
    {
        myCanvas = FindObjectOfType<Canvas>();
    }

    // Update is called once per frame
    void Update () {
        // Needs at least one subscribed player; the strict comparison keeps the earlier player on
        // a tie.
        Player highestPlayer = playerList[0];
        for (int i = 0; i < playerList.Count; i++)
        {
            activeMeters[i].GetComponent<fillscript>().SetFill(playerList[i].GetScore()/ScoreToWin);
            if(playerList[i].GetScore()>0 && playerList[i].GetScore() > highestPlayer.GetScore())
            {
                highestPlayer = playerList[i];
            }
        }

        // The crown moves only to a different player with a positive score, hiding the old
        // leader's crown first.
        if (highestPlayer.GetScore() > 0 && highestPlayer != leader)
        {
            if(leader)
            {
                leader.DeactivateCrown();
            }
            leader = highestPlayer;
            leader.ActivateCrown();
        }

        if(leader)
        {
            if (leader.GetScore() >= ScoreToWin)
            {
                StartCoroutine(LoadNextLevel());
                GameObject.Find("BackgroundOverlay").GetComponent<SpriteRenderer>().color = leader.GetPlayerColor();
                for(int i = 0; i < playerList.Count; i++){
                    if(playerList[i] != leader)
                        playerList[i].gameObject.SetActive(false);
                }
            }
        }
	}

    IEnumerator LoadNextLevel()
    {
        yield return new WaitForSeconds(3.5f);
        // The integer overload excludes the maximum, so build indices 3 through 12 are picked.
        int rand = Random.Range(3, 13);
        SceneManager.LoadScene(rand);
    }
}
