/*
 * Moves this object along the transforms under pathGameObject, at 50 units per second instead of a
 * slow walk. Start places it on the first transform. Each Update steps it forward while it faces
 * nextPoint, and coming within one unit of the target selects the next one. Past the last
 * transform it halts, unless moveInLoop sends it back to index 0.
 */
using UnityEngine;

public class uiPathMovement : MonoBehaviour
{
    public bool moveInLoop;
    float speed;
    bool smoothRotation;
    float smoothnessOfRotation;
    bool waitOnPoints;

    GameObject cameraGameObject;
    GameObject gamePlayPanel;
    GameObject demoPanel;
    GameObject demoGameObject;
    GameObject levelPath;

    public GameObject pathGameObject;
    public Transform[] points;

    public Transform nextPoint;

    bool isMoving;

    float distance;

    int i;

    void Start()
    {
        // The returned array starts with pathGameObject's own transform, so the route visits the
        // root before its children.
        points = pathGameObject.transform.gameObject.GetComponentsInChildren<Transform>();
        transform.position = points[0].transform.position;
        nextPoint = points[0].transform;
        // At 60 fps this is about 0.83 units per frame, just under the one-unit arrival radius. A
        // lower frame rate gives longer steps.
        speed = 50;
    }

    void Update()
    {
        if (isMoving)
        {
            moveForward();
        }


        distance = calculateDistance();

        // The check runs even while stopped, which is how the first target, points[0], is picked
        // on the first frame.
        if (distance < 1f)
        {
            changingNextPoint();
        }
    }

    void moveForward()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
        if (smoothRotation)
        {
            var targetRotation = Quaternion.LookRotation(nextPoint.transform.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * smoothnessOfRotation);
        }
        else
        {
            transform.LookAt(nextPoint.position);
        }
    }

    float calculateDistance()
    {
        return Vector3.Distance(transform.position, nextPoint.position);
    }

    void changingNextPoint()
    {
        // After this step i points one past the new target. When i equals points.Length, no target
        // is left.
        if (i < points.Length)
        {
            isMoving = false;
            nextPoint = points[i].transform;
            i++;
            if (waitOnPoints)
            {
                Invoke("movingStart", 2f);
            }
            else
            {
                movingStart();
            }
        }
        else
        {
            isMoving = false;

            // Without moveInLoop, isMoving stays false and the object rests at the last transform.
            if (moveInLoop)
            {
                i = 0;
                if (waitOnPoints)
                {
                    Invoke("movingStart", 2f);
                }
                else
                {
                    movingStart();
                }
            }
        }
    }
    void movingStart()
    {
        isMoving = true;
    }
}
