using UnityEngine;

/// <summary>
/// Gives points only while exactly one player stands inside its trigger, and tints itself with that
/// player's colour.
/// </summary>
public class ScorePoint : MonoBehaviour {

    [SerializeField]
    private float pointsPerSecond;

    Player activePlayer = null;
    int numPlayers;
    SpriteRenderer renderer;
	// Use this for initialization
	void Start () {
        numPlayers = 0;
        activePlayer = null;
        renderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Score grows with time spent inside, pointsPerSecond times frame time, so the gain does
		// not depend on frame rate.
		if(numPlayers == 1)
        {
            Debug.Log("Add score " + pointsPerSecond * Time.deltaTime);
            if (activePlayer)
                activePlayer.AddScore(pointsPerSecond * Time.deltaTime);
        }
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        Player p = collision.gameObject.GetComponent<Player>();
        if(p)
        {
            // The count goes up for every collider that carries a Player, so a player with two
            // colliders counts twice.
            numPlayers++;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        Player p = collision.gameObject.GetComponent<Player>();

        if (p)
        {
            Debug.Log("Player left");
            numPlayers--;
            SetContested();
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        Player p = collision.gameObject.GetComponent<Player>();

        // Runs once for each overlapping collider; one without a Player changes nothing. With two
        // players inside, every call lands in the contested branch and clears the owner.
        if (numPlayers == 1 && p)
        {
            SetActivePlayer(p);
        }
        else if (p)
        {
            SetContested();
        }
    }

    void SetActivePlayer(Player enterPlayer)
    {
        activePlayer = enterPlayer;
        renderer.color = activePlayer.GetPlayerColor();
        // Same colour as the player at 30% alpha, matching the contested white.
        renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, .3f);
    }

    void SetContested()
    {
        SetDefaultColor();
        activePlayer = null;
    }

    void SetDefaultColor()
    {
        renderer.color = new Color(1, 1, 1, .3f);
    }

}
