/*
 * Drives one player character from controller callbacks: the left stick pushes the Rigidbody2D
 * sideways, the right stick fires a tinted projectile on a cooldown, and the bumpers and face
 * buttons jump while the jumping flag is clear. Update counts the cooldown down, drives animator
 * flags and eases the crown toward a point above the player. Initialize must run first, since it
 * creates the crown that the color, Update and crown methods use, and it subscribes this player to
 * the ScoreManager, which reads the score and shows or hides the crown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : Inputable
{
    private Camera cam;
    private Rigidbody2D body;
    /// <summary>
    /// Seconds until the next shot is allowed; Update lowers it every frame and ShootProjectile
    /// resets it to 0.5.
    /// </summary>
    private float shootCD;
    /// <summary>
    /// Index passed to Initialize; it selects both the color and the ScoreManager meter slot.
    /// </summary>
    private int playerID;

    [SerializeField]
    private GameObject crownPrefab = null;
    [SerializeField]
    private GameObject projectile = null;

    [SerializeField]
    private float jumpForce;
    [SerializeField]
    private bool jumping;
    [SerializeField]
    private float moveForce;
    [SerializeField]
    private float shootForce;
    [SerializeField]
    private float rubberBand;
    [SerializeField]
    private Color[] playerColors = null;

    private Color myColor;

    [SerializeField]
    private float score;
    private GameObject crown;

    private float speed;

    private float aniJumpTimer;
    private float aniShootTimer;
    private AudioSource aud;

    private Animator ani;

    // Use this for initialization before startup
    void Awake()
    {

    }

    // Use this for initialization after startup
    void Start()
    {
        // The first Camera found is looked up twice: once to register with its CameraScript, once
        // to cache it.
        Camera.FindObjectOfType<Camera>().GetComponent<CameraScript>().RegisterToCamera(this);
        cam = Camera.FindObjectOfType<Camera>();
        ani = GetComponent<Animator>();
        aud = GetComponent<AudioSource>();
        body = GetComponent<Rigidbody2D>();
        score = 0;
        jumping = false;
        aniJumpTimer = 0f;
        aniShootTimer = 0f;

    }

    //Set player number
    public void Initialize(int playerNum)
    {
        // The crown is created before ChangePlayerColor because that method tints it, and it
        // starts hidden until the ScoreManager picks this player as leader.
        crown = Instantiate(crownPrefab);
        ChangePlayerColor(playerNum);
        Debug.Log("Crown SetActive");
        crown.SetActive(false);
        playerID = playerNum;
        FindObjectOfType<ScoreManager>().Subscribe(this, playerID);
    }

    void ChangePlayerColor(int colorIndex)
    {
        // playerColors needs an entry for every player number passed to Initialize.
        myColor = playerColors[colorIndex];
        GetComponent<SpriteRenderer>().color = myColor;

        crown.GetComponent<CrownScript>().SetColor(myColor);
    }

    public Color GetPlayerColor()
    {
        return myColor;
    }
	
    // Update is called once per frame
    void Update()
	{
        shootCD += -1 * Time.deltaTime;
        // isMoving is only cleared here, once the body has nearly stopped; ThumbstickLeft sets it.
        if (Mathf.Abs(body.velocity.magnitude) < .01f)
        {
            ani.SetBool("isMoving", false);
        }
        speed = body.velocity.x;
        ani.SetFloat("playerSpeed", speed);

        // The jump and shoot animation flags each stay on until more than 0.5 seconds of frame
        // time have added up, then reset with their timers.
        if (ani.GetBool("isJumping"))
        {
            aniJumpTimer += 1 * Time.deltaTime;
            if (aniJumpTimer > .5f)
            {
                ani.SetBool("isJumping", false);
                aniJumpTimer = 0f;
            }
        }

        if (ani.GetBool("isShooting"))
        {
            aniShootTimer += 1 * Time.deltaTime;
            if (aniShootTimer > .5f)
            {
                ani.SetBool("isShooting", false);
                aniShootTimer = 0f;
            }
        }

        // Each frame the crown covers deltaTime × 12.5 of the remaining gap to a point 0.4 units
        // above the player; at 60 fps that is about 0.21, so it trails slightly.
        crown.transform.position = Vector3.Lerp(crown.transform.position, 
            new Vector3(transform.position.x, transform.position.y + .4f, transform.position.z),
            Time.deltaTime * 12.5f);
    }

    /// <summary>
    /// After 0.22 seconds the body is stopped, then one second later pushed upward by rubberBand.
    /// </summary>
    IEnumerator RubberBand()
    {
        yield return new WaitForSeconds(.22f);
        body.velocity = Vector2.zero;
        yield return new WaitForSeconds(1);
        body.AddForce(new Vector2(0, rubberBand));
    }


    public override void ThumbstickLeft(float vert, float horiz)
    {
        // Only the horizontal axis is used, applied as a force every call.
        body.AddForce(new Vector2(horiz, 0) * moveForce);
        ani.SetBool("isMoving", true);
    }

    public override void ThumbstickRight(float vert, float horiz)
    {
        ShootProjectile(vert, horiz);
    }

    void ShootProjectile(float vert, float horiz)
    {
        // The spawn offset and launch force both scale with the raw stick vector: (0.5, 0) spawns
        // 0.1 units right with half of shootForce.
        if (shootCD < 0)
        {
            ani.SetBool("isShooting", true);
            shootCD = .5f;
            GameObject proj = Instantiate(projectile,
                (Vector2)transform.position + new Vector2(horiz, vert) * .2f,
                transform.rotation);
            // The player turns to face the aim after the projectile is spawned with the old
            // rotation.
            transform.up = new Vector3(horiz * .2f, vert * .2f);

            // The projectile uses this to ignore its shooter briefly after launch.
            proj.GetComponent<Projectile>().SetPlayer(gameObject);
            proj.GetComponent<SpriteRenderer>().color = myColor;
            proj.GetComponent<Rigidbody2D>().AddForce(new Vector2(horiz, vert) * shootForce);
            proj.GetComponent<Projectile>().SetExplosionColor(myColor);
        }
    }

    public override void BumperLeft()
    {
        Debug.Log("Player BumperLeft");
        if (!jumping)
        {
            Debug.Log("Activate Jump");
            body.AddForce(new Vector2(0, jumpForce));
            jumping = true;
            ani.SetBool("isJumping", true);
            // Only this jump input plays the sound, and only when it is not already playing.
            if (!aud.isPlaying)
            {
                aud.Play();
            }
        }
    }

    public override void BumperRight()
    {
        Debug.Log("Player BumperRight");
        if (!jumping)
        {
            Debug.Log("Activate Jump");
            body.AddForce(new Vector2(0, jumpForce));
            jumping = true;
            ani.SetBool("isJumping", true);
        }
    }

    public override void ButtonLeft()
    {
        Debug.Log("Player ButtonLeft");
        if (!jumping)
        {
            Debug.Log("Activate Jump");
            body.AddForce(new Vector2(0, jumpForce));
            jumping = true;
            ani.SetBool("isJumping", true);
        }
    }

    public override void ButtonRight()
    {
        Debug.Log("Player ButtonRight");
        if (!jumping)
        {
            Debug.Log("Activate Jump");
            body.AddForce(new Vector2(0, jumpForce));
            jumping = true;
            ani.SetBool("isJumping", true);
        }
    }

    public override void ButtonDown()
    {
        Debug.Log("Player ButtonDown");
        if (!jumping)
        {
            Debug.Log("Activate Jump");
            body.AddForce(new Vector2(0, jumpForce));
            jumping = true;
            ani.SetBool("isJumping", true);
        }
    }

    public override void ButtonUp()
    {
        Debug.Log("Player ButtonUp");
        if (!jumping)
        {
            Debug.Log("Activate Jump");
            body.AddForce(new Vector2(0, jumpForce));
            jumping = true;
            ani.SetBool("isJumping", true);
        }
    }

    private void OnCollisionStay2D(Collision2D other)
    {
        // Runs each physics step while touching; a vertical speed under 0.1 counts as landed.
        if(other.gameObject.tag == "Ground" || other.gameObject.tag == "Player")
        {
            if(Mathf.Abs(body.velocity.y) < .1f)
            {
                jumping = false;
            }
        }
    }

    public void AddScore(float val)
    {
        // Called with per-frame amounts; the total has no upper limit here.
        score += val;
    }

    public float GetScore()
    {
        return score;
    }

    public void ActivateCrown()
    {
        Debug.Log("ActivateCrown");
        crown.SetActive(true);
    }

    public void DeactivateCrown()
    {
        Debug.Log("DeactivateCrown");
        crown.SetActive(false);
    }


}
