/*
 * Drives a helicopter that chases a bike. Every 0.3 seconds it snaps to a position offset from the
 * target, rotated by the target's yaw, and looks at it. Each physics step it raycasts toward the
 * target and, in levels 2 and 3, steers and moves toward a point above the target or a forest
 * waypoint at speeds chosen by Menu.count. Every 5 seconds it spawns a rocket at HeliEnd, using
 * the raycast result in hit. The last bike position the ray hit is published in the static
 * HitPoint.
 */
using UnityEngine;
using System.Collections;

public class BikeFollow : MonoBehaviour
{
    public Transform target;

    public Transform[] ForestTargets;
    /// <summary>
    /// This is the target-minus-self vector captured in Start. The delay coroutine keeps the
    /// helicopter at this offset, rotated around the target's yaw.
    /// </summary>
    private Vector3 offset;
    /// <summary>
    /// This value multiplies deltaTime in LerpAngle, which clamps its factor to 1. At 500 and a
    /// deltaTime of 0.02 the factor is 10, so the yaw jumps straight to the target's.
    /// </summary>
    public float damping = 500;
    int n;
    /// <summary>
    /// Selects which branch of FixedUpdate moves this helicopter: in level 2 only First moves, and
    /// in level 3 Second or Third moves depending on Menu.count.
    /// </summary>
    public HeliCount hc;

    public GameObject Fire;
    public Rigidbody Rocket;
    public Transform HeliEnd;

    private Rigidbody rocketInstance;

    Vector3 pos;
    RaycastHit hit;
    /// <summary>
    /// Holds the position of the last object tagged Bike that the raycast struck. It keeps its old
    /// value when the ray misses or hits something else.
    /// </summary>
    public static Vector3 HitPoint;
    void Start()
    {
        offset = target.transform.position - transform.position;

        StartCoroutine(delay());
        StartCoroutine(MissileGenerator());
        n = 0;
    }
    /// <summary>
    /// Waits 5 seconds, spawns a rocket at HeliEnd and, if the last raycast struck a rigidbody,
    /// pushes the rocket at the hit point. It then restarts itself, so rockets keep coming every 5
    /// seconds for the life of the object.
    /// </summary>
    IEnumerator MissileGenerator()
    {
        yield return new WaitForSeconds(5);
        rocketInstance = Instantiate(Rocket, HeliEnd.position, HeliEnd.rotation) as Rigidbody;
        if (hit.rigidbody != null)
        {
            rocketInstance.rigidbody.AddForceAtPosition((hit.transform.forward * 1000).normalized, hit.point);
        }

        StartCoroutine(MissileGenerator());
    }
    /// <summary>
    /// Casts up to 50 units toward the thing and draws the ray in the scene view. The result stays
    /// in hit for MissileGenerator.
    /// </summary>
    void RaycastTowardsThing(Transform thing)
    {
        Vector3 dir = (thing.transform.position - transform.position).normalized;
        Debug.DrawRay(transform.position, dir * 50, Color.red);
        if (Physics.Raycast(transform.position, dir, out hit, 50))
        {
            if (hit.transform.tag == "Bike")
            {
                HitPoint = hit.transform.position;
            }
        }
    }
    /// <summary>
    /// Runs every 0.3 seconds rather than every frame. It blends the yaw toward the target's, then
    /// places the helicopter at the target minus the offset rotated by that yaw. For example, an
    /// offset of (0,-5,10) at yaw 90 becomes (10,-5,0), putting the helicopter 10 units along
    /// negative x and 5 units above the target.
    /// </summary>
    IEnumerator delay()
    {
        yield return new WaitForSeconds(0.3f);
        float currentAngle = transform.eulerAngles.y;
        float desiredAngle = target.transform.eulerAngles.y;
        float angle = Mathf.LerpAngle(currentAngle, desiredAngle, Time.deltaTime * damping);

        Quaternion rotation = Quaternion.Euler(0, angle, 0);
        transform.position = target.transform.position - (rotation * offset);

        transform.LookAt(target.transform);
        StartCoroutine(delay());

    }
    void LateUpdate()
    {
    }
    /// <summary>
    /// Raycasts every physics step. Then, in levels 2 and 3 and while HurdleAvoidance.hill is
    /// false, it turns toward the chase point and moves in local space. A Menu.count value not
    /// listed for the current level leaves the helicopter in place.
    /// </summary>
    void FixedUpdate()
    {
        RaycastTowardsThing(target);
        if (Application.loadedLevel == 2)
        {
            if (hc == HeliCount.First)
            {
                if (Menu.count == 1)
                {
                    if (!HurdleAvoidance.hill)
                    {
                        // Aims 5 units above the bike. Using deltaTime as the Slerp factor turns
                        // the helicopter only a small fraction per step. Translate moves along
                        // local axes: 0.4 sideways each step, not scaled by time, plus 10 per
                        // second forward.
                        var targetDir = target.position + new Vector3(0, 5, 0) - transform.position;
                        var newDir = Quaternion.LookRotation(targetDir);
                        var rot = transform.localRotation;
                        transform.localRotation = Quaternion.Slerp(rot, newDir, Time.deltaTime);

                        transform.Translate(0.4f, 0, 10 * Time.deltaTime);
                    }
                }
                else if (Menu.count == 3)
                {
                    if (!HurdleAvoidance.hill)
                    {
                        var targetDir = target.position + new Vector3(0, 5, 0) - transform.position;
                        var newDir = Quaternion.LookRotation(targetDir);
                        var rot = transform.localRotation;
                        transform.localRotation = Quaternion.Slerp(rot, newDir, Time.deltaTime);

                        transform.Translate(1.4f, 0, 20 * Time.deltaTime);
                    }
                }
                else if (Menu.count == 5)
                {
                    if (!HurdleAvoidance.hill)
                    {
                        var targetDir = target.position + new Vector3(0, 5, 0) - transform.position;
                        var newDir = Quaternion.LookRotation(targetDir);
                        var rot = transform.localRotation;
                        transform.localRotation = Quaternion.Slerp(rot, newDir, Time.deltaTime);

                        transform.Translate(1.3f, 0, 10 * Time.deltaTime);
                    }
                }
                else if (Menu.count == 7)
                {
                    if (!HurdleAvoidance.hill)
                    {
                        var targetDir = target.position + new Vector3(0, 5, 0) - transform.position;
                        var newDir = Quaternion.LookRotation(targetDir);
                        var rot = transform.localRotation;
                        transform.localRotation = Quaternion.Slerp(rot, newDir, Time.deltaTime);

                        transform.Translate(2f, 0, 20 * Time.deltaTime);
                    }
                }
                else if (Menu.count == 9)
                {
                    if (!HurdleAvoidance.hill)
                    {
                        var targetDir = target.position + new Vector3(0, 5, 0) - transform.position;
                        var newDir = Quaternion.LookRotation(targetDir);
                        var rot = transform.localRotation;
                        transform.localRotation = Quaternion.Slerp(rot, newDir, Time.deltaTime);

                        transform.Translate(2f, 0, 20 * Time.deltaTime);
                    }
                }

            }
        }
        else if (Application.loadedLevel == 3)
        {
            if (Menu.count == 2)
            {
                if (!HurdleAvoidance.hill && hc == HeliCount.Second)
                {
                    // In the forest level, Second chases waypoint 0 and Third chases waypoint 1,
                    // each 8 units above it, so ForestTargets needs at least two entries.
                    var targetDir = ForestTargets[0].position + new Vector3(0, 8, 0) - transform.position;
                    var newDir = Quaternion.LookRotation(targetDir);
                    var rot = transform.localRotation;
                    transform.localRotation = Quaternion.Slerp(rot, newDir, Time.deltaTime);

                    transform.Translate(1.5f, 0, 30 * Time.deltaTime);
                }
            }
            else if (Menu.count == 4)
            {
                if (!HurdleAvoidance.hill && hc == HeliCount.Third)
                {
                    var targetDir = ForestTargets[1].position + new Vector3(0, 8, 0) - transform.position;
                    var newDir = Quaternion.LookRotation(targetDir);
                    var rot = transform.localRotation;
                    transform.localRotation = Quaternion.Slerp(rot, newDir, Time.deltaTime);

                    transform.Translate(1.4f, 0, 20 * Time.deltaTime);
                }
            }
            else if (Menu.count == 6)
            {
                if (!HurdleAvoidance.hill && hc == HeliCount.Second)
                {
                    var targetDir = ForestTargets[0].position + new Vector3(0, 8, 0) - transform.position;
                    var newDir = Quaternion.LookRotation(targetDir);
                    var rot = transform.localRotation;
                    transform.localRotation = Quaternion.Slerp(rot, newDir, Time.deltaTime);

                    transform.Translate(1.3f, 0, 20 * Time.deltaTime);
                }
            }
            else if (Menu.count == 8)
            {
                if (!HurdleAvoidance.hill && hc == HeliCount.Third)
                {
                    var targetDir = ForestTargets[1].position + new Vector3(0, 8, 0) - transform.position;
                    var newDir = Quaternion.LookRotation(targetDir);
                    var rot = transform.localRotation;
                    transform.localRotation = Quaternion.Slerp(rot, newDir, Time.deltaTime);

                    transform.Translate(2f, 0, 20 * Time.deltaTime);
                }
            }
            else if (Menu.count == 10)
            {
                if (!HurdleAvoidance.hill && hc == HeliCount.Second)
                {
                    var targetDir = ForestTargets[0].position + new Vector3(0, 8, 0) - transform.position;
                    var newDir = Quaternion.LookRotation(targetDir);
                    var rot = transform.localRotation;
                    transform.localRotation = Quaternion.Slerp(rot, newDir, Time.deltaTime);

                    transform.Translate(2f, 0, 20 * Time.deltaTime);
                }
            }

        }
    }
}
