// Stand-ins for the plug-ins the scripts call: iTween, DOTween's animation component, Control Freak 2
// input, the car controllers (RCC, Car_Controller, OpponentControl1), the UI line renderer and the
// standard assets. Plain: each keeps what the scripts read and does its work at once.
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>Every tween finishes at once: the object ends where the tween would leave it, as it started.</summary>
public static class iTween
{
    public enum EaseType { spring }
    public enum LoopType { none, loop }
    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }
    public static void MoveFrom(GameObject target, Hashtable args) { }
    public static void ScaleFrom(GameObject target, Hashtable args) { }
    public static void PunchScale(GameObject target, Hashtable args) { }
    public static void PunchRotation(GameObject target, Hashtable args) { }
}

public class RCC_Camera : MonoBehaviour { public float maximumFOV = 60; }
/// <summary>NoS drains while the boost button is held and refills when it is released, as the boost meter does.</summary>
public class RCC_CarControllerV3 : MonoBehaviour
{
    public float maxspeed = 200, NoS = 100, NoSConsumption = 50, NoSRegeneration = 20;
    void Update() =>
        NoS = Mathf.Clamp(NoS + (Input.GetButton("Fire1") ? -NoSConsumption : NoSRegeneration) * Time.deltaTime, 0, 100);
}

public class Car_Controller : MonoBehaviour
{
    public bool OneTouchInput = true, isGrounded = true;
    public float motorInput, steerAngle;
}

/// <summary>A nitro shot: an instant push along the car's forward axis.</summary>
public class OpponentControl1 : MonoBehaviour
{
    public float nitroPush = 20;
    public void NitroUsed() => GetComponent<Rigidbody>().AddForce(transform.forward * nitroPush, ForceMode.VelocityChange);
}

namespace DG.Tweening
{
    /// <summary>Restarting its own id plays the tween, which ends at once and raises onComplete.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public string id;
        public UnityEvent onComplete = new UnityEvent();
        public void DORestartById(string id) { if (id == this.id) onComplete.Invoke(); }
    }
}

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static Vector3 mousePosition => Input.mousePosition;
        public static bool GetButton(string name) => Input.GetButton(name);
        public static float GetAxis(string name) => Input.GetAxis(name);
        public static bool GetMouseButton(int button) => Input.GetMouseButton(button);
    }
}

namespace UnityEngine.UI.Extensions
{
    public class UILineTextureRenderer : Graphic { public Vector2[] Points = new Vector2[0]; }
}

namespace UnityStandardAssets.Utility
{
    public struct RoutePoint { public Vector3 position, direction; }
    /// <summary>The host tells the waypoint reached; the route is a loop of the scene's waypoints.</summary>
    public class WaypointProgressTracker : MonoBehaviour
    {
        public int ProgressNum;
        public Transform[] waypoints = new Transform[0];

        /// <summary>The waypoint reached, with the direction toward the next one.</summary>
        public RoutePoint progressPoint
        {
            get
            {
                Vector3 here = waypoints[ProgressNum % waypoints.Length].position;
                return new RoutePoint { position = here, direction = (waypoints[(ProgressNum + 1) % waypoints.Length].position - here).normalized };
            }
        }
    }
}

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public bool stopped;
        public void StopTheCar()
        {
            stopped = true;
            var body = GetComponent<Rigidbody>();
            if (body) body.velocity = Vector3.zero;
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class CameraMotionBlur : MonoBehaviour { }
}
