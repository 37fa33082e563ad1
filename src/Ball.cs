/*
 * Flies the ball in a straight line at a fixed speed toward a point. Through a callback it reports
 * either a goal, as null, or the first footballer without the ball that it touches.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    public delegate void MoveFinishedDelegate(Footballer footballer);
    private bool isMoving = false;
    private Vector3 velocity;
    private MoveFinishedDelegate onFinished;
    private int SPEED = 3;

    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (isMoving)
        {
            float delta = Time.fixedDeltaTime;
            transform.position += velocity * delta;
        }
    }

    public void MoveTo(Vector3 target, MoveFinishedDelegate onMoveFinished)
    {
        // Direction is set once here, so the ball never checks the target again and stops only
        // through a trigger.
        velocity = target - transform.position;
        velocity.Normalize();
        velocity *= SPEED;
        isMoving = true;
        
        onFinished = onMoveFinished;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Goal")
        {
            isMoving = false;
            onFinished(null);
        } else
        {
        Footballer footballer = other.gameObject.GetComponent<Footballer>();
        // Skipping the current holder lets the ball leave the kicker's own collider without
        // stopping.
        if (footballer != null && !footballer.hasBall)
        {
            isMoving = false;
            onFinished(footballer);
        }
        }
    }
}
