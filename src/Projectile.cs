/*
 * Launched shots face their velocity, ignore their shooter for the first 0.03 seconds and any
 * Explosion-layer collider, and on any other trigger contact spawn an explosion in the shooter's
 * color and destroy themselves.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    [SerializeField]
    private float projAccel;
    [SerializeField]
    private GameObject explosion;

    private Color myColor;
    private Rigidbody2D body;
    private GameObject player;
    private float timer;

    // Use this for initialization
    void Start()
    {
        body = GetComponent<Rigidbody2D>();
        transform.up = body.velocity.normalized;
    }

    public void SetPlayer(GameObject playerIn)
    {
        player = playerIn;
    }

    // Update is called once per frame
    void Update()
    {
        timer += 1 * Time.deltaTime;
    }

    public void SetExplosionColor(Color colorIn)
    {
        myColor = colorIn;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // timer counts up from zero in Update, so this window lets a shot leave the player it
        // spawns inside.
        if (timer < .03f && col.gameObject == player)
        {
            return;
        }

        //if the object is the explosion
        if (col.gameObject.layer == LayerMask.NameToLayer("Explosion"))
        {
            return;
        }

        GameObject exp = Instantiate(explosion, transform.position, transform.rotation);
        exp.GetComponent<SpriteRenderer>().color = myColor;
        exp.transform.parent = null;
        Destroy(gameObject);
    }
}
