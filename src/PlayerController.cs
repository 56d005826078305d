using UnityEngine;

/// <summary>
/// Shared by Car, Ship and Stick; Stage_Manager reads and clears crash and sets invincible.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public float speed = 5f;

    private Vector2 init_player_position;

    public float moveRange_xmin = -18f;
    public float moveRange_xmax = -12f;
    public float moveRange_ymin = -6.5f;
    public float moveRange_ymax = 6.5f;

    public bool crash;
    public bool invincible;
    
    // Awake is called when the scene loads, before any Start, so a reset before the course first
    // opens already has the start position
    void Awake()
    {
        init_player_position = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Horizontal and vertical moves are applied as separate translations in the object's own
        // axes before the clamp.
        transform.Translate(Input.GetAxis("Horizontal")*speed*Time.deltaTime, 0, 0);
        transform.Translate(0, Input.GetAxis("Vertical")*speed*Time.deltaTime, 0);

        
        // Clamp runs after both moves so the vehicle never leaves the box, e.g. x stays within -18
        // to -12 by default.
        transform.position = new Vector2(Mathf.Clamp(transform.position.x, moveRange_xmin, moveRange_xmax), Mathf.Clamp(transform.position.y, moveRange_ymin, moveRange_ymax));

    }
    public void ResetPosition()
    {
        transform.position = init_player_position;
    }

    /// <summary>
    /// Invincible only suppresses the crash flag; the physics contact still happens.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other)
    {
        if(invincible == false)
        {
            
            // Only these three tags count as obstacles; any other collider is ignored.
            if(other.gameObject.tag == "Forest" || other.gameObject.tag == "Whirlpool" || other.gameObject.tag == "Pipe")
            {
                Debug.Log("Collision occured");
                crash = true;
            }
        }
    }
}
