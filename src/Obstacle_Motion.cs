using UnityEngine;

public class Obstacle_Motion : MonoBehaviour
{
    public float rot_speed = 90f;

    public float scale_amp_x = 0.0015f;
    public float scale_amp_y = 0.0015f;
    public float scale_cycle = 1.0f;
    public float scale_phase;

    public float position_amp_x = 0f;
    public float position_amp_y = 0f;
    public float position_cycle = 1.0f;
    public float position_phase;

    private float time;

    private Vector3 localScale;
    private Vector3 localPosition;
    private Vector3 init_object_position;
    private Vector3 init_object_scale;
    public Vector3 mode_shift_position; 
    public Vector3 mode_shift_scale;

    // Awake is called when the scene loads, before any Start, so a reset or mode shift before the
    // course first opens is kept
    void Awake()
    {
        mode_shift_position = new Vector3(0f, 0f, 0f);
        mode_shift_scale = new Vector3(1f, 1f, 1f);
        init_object_scale = transform.localScale;
        init_object_position = transform.localPosition;
        localScale = transform.localScale;
        localPosition = transform.localPosition;
        time = 0f;
        // Phases are entered in degrees and converted to radians once here, so Awake must not run
        // twice on the same component.
        scale_phase *= Mathf.PI / 180;
        position_phase *= Mathf.PI / 180;

    }

    // Update is called once per frame
    void Update()
    {
        // time advances only while the object is active, so a course resumes its motion phase
        // where it left off.
        time += Time.deltaTime;
        // Rotation comes from elapsed time rather than accumulating, so rot_speed 90 gives a
        // quarter turn per second of active time.
        transform.eulerAngles = new Vector3(0f, 0f, rot_speed*time);

        // Scale swings around the base: with amp 0.0015 and mode scale 0.8, a base of 1 stays
        // between 0.7988 and 0.8012.
        localScale.x = init_object_scale.x*mode_shift_scale.x*(1.0f+scale_amp_x*Mathf.Cos(scale_cycle*time+scale_phase));
        localScale.y = init_object_scale.y*mode_shift_scale.y*(1.0f+scale_amp_y*Mathf.Cos(scale_cycle*time+scale_phase));
        transform.localScale = localScale;

        // The sine factor multiplies the shifted position, so an object at local x 0 never moves
        // and one farther from its parent's origin swings farther.
        localPosition.x = (init_object_position.x+mode_shift_position.x)*(1.0f+position_amp_x*Mathf.Cos(position_cycle*time+position_phase));
        localPosition.y = (init_object_position.y+mode_shift_position.y)*(1.0f+position_amp_y*Mathf.Cos(position_cycle*time+position_phase));
        transform.localPosition = localPosition;
    }

    /// <summary>
    /// Only restores the transform; time and the mode shifts are kept, so Update overwrites this on
    /// its next frame.
    /// </summary>
    public void ResetPosition()
    {
        transform.localPosition = init_object_position;
        transform.localScale = init_object_scale;
    }

    /// <summary>
    /// Returns to neutral values (no offset, unit scale) so the next Update draws the unmodified
    /// motion.
    /// </summary>
    public void ModeReset()
    {
        mode_shift_position = new Vector3(0f, 0f, 0f);
        mode_shift_scale = new Vector3(1f, 1f, 1f);        
    }
}
