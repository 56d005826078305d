using UnityEngine;

/// <summary>
/// Trigger flag for one course's finish; Stage_Manager polls goal every frame and clears it itself
/// after acting on it.
/// </summary>
public class Goal : MonoBehaviour
{
    public bool goal;

    // Start is called before the first frame update
    void Start()
    {
        goal = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            goal = true;
        }
    }
}
