/*
 * Walks one chess piece at a time to a target point and turns it on the way. Captured pieces go to
 * a side row, and BackPoint sends a piece to the position of a named scene object. toPoint and
 * BackPoint only set the static target and piece. Each frame, Update turns the piece toward the
 * target, moves it, snaps it to the ground with a downward raycast, and on arrival plays Idle and
 * turns it back to face its side.
 */
using Assets.scriptGame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Every field is static, so only one piece is moved at a time; a new call to toPoint or BackPoint
/// takes over from the previous piece.
/// </summary>
public class RunOut : MonoBehaviour
{
    static GameObject player = null;
    static float angleToTarget = default(float);
    static Vector3 target = new Vector3();
    static Vector3 dir = default(Vector3);
    static Ray ray = default(Ray);
    static RaycastHit hit = default(RaycastHit);
    static float mag = default(float);
    /// <summary>
    /// Below this distance from the target, the piece slows toward half speed.
    /// </summary>
    public static float stopStart = 5;
    public static float speed = 6;
    public static float rotationSpeed = 550.0f;
    public static float heightPlayer = 0.0f;
    /// <summary>
    /// These count the slots already used in each capture row. Start resets them to zero.
    /// </summary>
    public static int blackTaken, whiteTaken;
    /// <summary>
    /// Set to false on each frame of travel. It becomes true again only after the piece has arrived
    /// and finished turning to its default facing.
    /// </summary>
    public static bool walk = true;            

    void Start()
    {
        blackTaken = 0;whiteTaken = 0;
    }
    /// <summary>
    /// Captured white pieces line up at x = -9.5 and black ones at x = 9.5. Each capture takes the
    /// next slot along z, so the third white piece (whiteTaken = 2) goes to z = -4.
    /// </summary>
    public static void toPoint(string toPoint, GameObject _player)
    {
        player = _player;
        if (player && player.tag == "White")
        {
            target = new Vector3(-9.5f, 0f, -6f + whiteTaken);
            whiteTaken++;
        }
        else
        if (player && player.tag == "Black")
        {
            target = new Vector3(9.5f, 0f, -6f + blackTaken);
            blackTaken++;
        }
    }

    public static void BackPoint(string toPoint, GameObject _player)
    {
        if (desk.bot)
        {
            // This speed stays in effect for later toPoint moves as well.
            speed = 10;
        }
        else
        {
            speed = 8;
        }
        player = _player;
        if (player)
        {
            // GameObject.Find looks the target up by object name.
            target = GameObject.Find(toPoint).transform.position;            
        }
    }
    void Update()
    {
        // Turning and moving come before the arrival check, so the piece turns back only on the
        // frame after it reaches the target.
        LookAtThis();
        toDefaultRotation();
    }
    static void toDefaultRotation()
    {
        // Once at the target, a white piece turns to yaw 90 and a black piece to yaw -90, at 350
        // degrees per second.
        if (player)
            if (target == player.transform.position && player.transform.rotation != Quaternion.Euler(0, 90, 0) && player.tag == "White")
            {
                player.transform.rotation = Quaternion.RotateTowards(player.transform.rotation, Quaternion.Euler(0, 90, 0), 350 * Time.deltaTime);
            }
            else
            if (target == player.transform.position && player.transform.rotation != Quaternion.Euler(0, -90, 0) && player.tag == "Black")
            {
                player.transform.rotation = Quaternion.RotateTowards(player.transform.rotation, Quaternion.Euler(0, -90, 0), 350 * Time.deltaTime);
            }
            else
            if (target == player.transform.position && (player.tag == "Black" || player.tag == "White"))
            {
                walk = true;
            }
    }
    static void LookAtThis()
    {
        if (player && target != player.transform.position)
        {
            CalculateAngle(target);

            // Turning is skipped within 5 degrees of the target direction. A zero direction is
            // skipped too, because LookRotation has no rotation to give for it.
            if (angleToTarget > 5 && dir != Vector3.zero)
            {
                player.transform.rotation = Quaternion.RotateTowards(player.transform.rotation, Quaternion.LookRotation(dir), rotationSpeed * Time.deltaTime);
            }
            walk = false;
        }
        MoveTo();
    }

    static void CalculateAngle(Vector3 temp)
    {
        // The target is set to the piece's own height, so the direction and angle are only
        // horizontal.
        dir = new Vector3(temp.x, player.transform.position.y, temp.z) - player.transform.position; angleToTarget = Vector3.Angle(dir, player.transform.forward);
    }

    static void MoveTo()
    {
        if (player && target != player.transform.position)
        {
            if (!walk)
                if (player.GetComponent<Animator>())
                {
                    player.GetComponent<Animator>().Play("DeadWalk");
                }
            // Easing example with speed 6 and stopStart 5: at a distance of 2.5, Lerp(3, 6, 0.5)
            // gives 4.5 units per second.
            mag = (player.transform.position - target).magnitude;

            player.transform.position = Vector3.MoveTowards(player.transform.position, target,
                mag > stopStart ? speed * Time.deltaTime : Mathf.Lerp(speed * 0.5f, speed, mag / stopStart) * Time.deltaTime);
            ray = new Ray(player.transform.position, -Vector3.up);

            // The ray runs down from the new position for up to 1000 units. If it hits something,
            // the piece is placed on that surface plus heightPlayer.
            if (Physics.Raycast(ray, out hit, 1000))
            {
                player.transform.position = new Vector3(player.transform.position.x, hit.point.y + heightPlayer, player.transform.position.z);
            }
        }
        // MoveTowards lands exactly on the target, so this equality holds on the frame of arrival.
        if (player && target == player.transform.position)
        {
            if (player.GetComponent<Animator>())
            {
                player.GetComponent<Animator>().Play("Idle");
            }
            if (player.GetComponent<AudioSource>())
                if (player.GetComponent<AudioSource>().isPlaying)
                {
                    player.GetComponent<AudioSource>().Stop();
                }
        }
    }
}
