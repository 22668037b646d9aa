/*
 * Walks this object through the transforms under pathGameObject, one waypoint at a time. Start
 * puts it on the first transform. Each Update moves it forward and turns it toward nextPoint, and
 * within one unit of nextPoint it switches to the next target. After the last target it stops, or
 * starts again from index 0 when moveInLoop is set.
 */
using UnityEngine;

public class PlayerPath : MonoBehaviour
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
        // GetComponentsInChildren also returns pathGameObject's own transform, so points[0] is the
        // path root and the child waypoints follow in hierarchy order.
        points = pathGameObject.transform.gameObject.GetComponentsInChildren<Transform>();
        transform.position = points[0].transform.position;
        nextPoint = points[0].transform;
        speed = 4;
    }

    void Update()
    {
        if (isMoving)
        {
            moveForward();
        }


        distance = calculateDistance();

        // This check runs even while the object is stopped. Right after Start the distance is 0,
        // so the first frame picks points[0] and starts moving.
        if (distance < 1f)
        {
            changingNextPoint();
        }
    }

    void moveForward()
    {
        // The object moves along its current facing first and turns afterwards. At speed 4 and 60
        // fps each frame covers about 0.067 units, well inside the one-unit arrival radius.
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
        // i is the index of the next target to take. Once it reaches points.Length the object
        // stays idle, unless moveInLoop resets i to 0.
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
