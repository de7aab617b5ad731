/*
 * Moves a traffic vehicle forward at 5 units per second while time runs at normal scale. Each
 * physics step it casts a short ray ahead and stops while that ray hits an object tagged
 * "Vehicle". The ray's length and x offset come from the object's name. Names ending in " (1)"
 * offset toward negative x, all others toward positive x. Named road triggers wrap each name group
 * to the far x end, destroy an AMBULANCE, and count passes through "VC" in GamePlayManager.
 */
using UnityEngine;
using UnityEngine.UI;


public class VehicleController : MonoBehaviour
{
    bool Running = true;
    float VehicleSpeed = 5f;
    Vector3 ThisVehicleInitialPosition;
    float RayValue;
    Vector3 RayStart;

    // Use this for initialization
    void Start()
    {
        Running = true;
        VehicleSpeed = 5f;
        ThisVehicleInitialPosition = transform.position;
        // A mass of 100 is set in code, so it overrides whatever the Rigidbody had in the scene.
        gameObject.GetComponent<Rigidbody>().mass = 100;

        // A name not listed here leaves RayValue at zero. The ray then starts at the vehicle's own
        // x and has no length.
        if (gameObject.name == "TANKER")
        {
            RayValue = 5f;
        }
        if (gameObject.name == "BUS")
        {
            RayValue = 5f;
        }
        if (gameObject.name == "VAN")
        {
            RayValue = 3.5f;
        }
        if (gameObject.name == "TAXI")
        {
            RayValue = 3.5f;
        }
        if (gameObject.name == "PICKUP")
        {
            RayValue = 3.5f;
        }
        if (gameObject.name == "PICKUPP")
        {
            RayValue = 3.5f;
        }
        if (gameObject.name == "YELLOWCAR")
        {
            RayValue = 3.5f;
        }
        if (gameObject.name == "AMBULANCE")
        {
            RayValue = 3.6f;
        }
        if (gameObject.name == "TANKER (1)")
        {
            RayValue = 5f;
        }
        if (gameObject.name == "BUS (1)")
        {
            RayValue = 5f;
        }
        if (gameObject.name == "VAN (1)")
        {
            RayValue = 3.5f;
        }
        if (gameObject.name == "TAXI (1)")
        {
            RayValue = 3.5f;
        }
        if (gameObject.name == "PICKUP (1)")
        {
            RayValue = 3.5f;
        }
        if (gameObject.name == "PICKUPP (1)")
        {
            RayValue = 3.5f;
        }
        if (gameObject.name == "YELLOWCAR (1)")
        {
            RayValue = 3.5f;
        }

    }

    void FixedUpdate()
    {

        // Movement and detection are skipped whenever timeScale is anything but exactly 1: paused
        // at 0, or slowed to 0.5.
        if (Time.timeScale == 1)
        {
            // The start height is fixed at 0.9 in world space. For example, a TAXI at x = 10 casts
            // from x = 13.5, and a TAXI (1) at x = 10 casts from x = 6.5.
            RayStart = new Vector3(gameObject.transform.position.x + RayValue, 0.9f, gameObject.transform.position.z);
            if (gameObject.name == "TANKER (1)")
            {
                RayStart = new Vector3(gameObject.transform.position.x - RayValue, 0.9f, gameObject.transform.position.z);
            }
            if (gameObject.name == "BUS (1)")
            {
                RayStart = new Vector3(gameObject.transform.position.x - RayValue, 0.9f, gameObject.transform.position.z);
            }
            if (gameObject.name == "VAN (1)")
            {
                RayStart = new Vector3(gameObject.transform.position.x - RayValue, 0.9f, gameObject.transform.position.z);
            }
            if (gameObject.name == "TAXI (1)")
            {
                RayStart = new Vector3(gameObject.transform.position.x - RayValue, 0.9f, gameObject.transform.position.z);
            }
            if (gameObject.name == "PICKUP (1)")
            {
                RayStart = new Vector3(gameObject.transform.position.x - RayValue, 0.9f, gameObject.transform.position.z);
            }
            if (gameObject.name == "PICKUPP (1)")
            {
                RayStart = new Vector3(gameObject.transform.position.x - RayValue, 0.9f, gameObject.transform.position.z);
            }
            if (gameObject.name == "YELLOWCAR (1)")
            {
                RayStart = new Vector3(gameObject.transform.position.x - RayValue, 0.9f, gameObject.transform.position.z);
            }

            RaycastHit hit;
            // The drawn line is one unit long. RayValue here sets how many seconds the line stays
            // visible, not how far it reaches.
            Debug.DrawRay(RayStart, transform.forward, Color.green, RayValue);
            // Running is recomputed every step, so a stopped vehicle moves again once the blocker
            // leaves or something not tagged "Vehicle" is hit first.
            if (Physics.Raycast(RayStart, transform.forward, out hit, RayValue))
            {
                if (hit.transform.gameObject.tag == "Vehicle")
                {
                    Running = false;
                }
                else
                {
                    Running = true;
                }
            }
            else
            {
                Running = true;
            }

            if (Running)
            {
                // The move is along local z. Inside FixedUpdate, Time.deltaTime returns the fixed
                // step, so the speed is 5 units per second.
                transform.Translate(0, 0, Time.deltaTime * VehicleSpeed);
            }
        }

    }

    private void OnTriggerEnter(Collider Col)
    {
        // ROAD_TRIGGER1 only acts on the " (1)" group, and ROAD_TRIGGER2 only on the unsuffixed
        // group plus AMBULANCE.
        if (Col.transform.name == "ROAD_TRIGGER1")
        {
            if (gameObject.name == "TANKER (1)" || gameObject.name == "BUS (1)" || gameObject.name == "VAN (1)" || gameObject.name == "TAXI (1)" || gameObject.name == "PICKUP (1)" || gameObject.name == "PICKUPP (1)" || gameObject.name == "YELLOWCAR (1)")
            {
                ResetThisVehicle1();
            }
        }
        if (Col.transform.name == "ROAD_TRIGGER2")
        {
            if (gameObject.name == "TANKER" || gameObject.name == "BUS" || gameObject.name == "VAN" || gameObject.name == "TAXI" || gameObject.name == "PICKUP" || gameObject.name == "PICKUPP" || gameObject.name == "YELLOWCAR" || gameObject.name == "AMBULANCE")
            {
                if (gameObject.name == "AMBULANCE")
                {
                    // Destroy takes effect at the end of the frame, so ResetThisVehicle2 still
                    // runs on the ambulance.
                    Destroy(gameObject);
                }
                ResetThisVehicle2();
            }
        }
        if (Col.transform.name == "VC")
        {
            // Every entry counts, so a vehicle that wraps around and passes VC again is counted
            // again.
            GamePlayManager.passedVehicles++;
            GamePlayManager.Instance.SetTaskData();
        }

    }

    void ResetThisVehicle2()
    {
        // Only x changes, so the vehicle keeps its lane (z) and height.
        transform.position = new Vector3(-125, transform.position.y, transform.position.z);
    }
    void ResetThisVehicle1()
    {
        transform.position = new Vector3(125, transform.position.y, transform.position.z);
    }
}
