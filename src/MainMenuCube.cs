/*
 * Switches a level crossing's barriers, materials and lights in the menu scene when trains pass
 * through triggers. The same script runs on two trigger objects that are told apart by their own
 * names. On the one named MainMenuClosed, a train entering calls barrier1_2_CLOSED; on
 * MainMenuOpen, a train leaving calls barrier1_2_OPEN. Start applies the open state, so every
 * instance resets the crossing when the scene begins. Only colliders named train1 or train2
 * trigger a change.
 */
using UnityEngine;

public class MainMenuCube : MonoBehaviour
{

    public GameObject Barrier1;
    public GameObject Barrier2;
    public GameObject Barrier3;
    public GameObject Barrier4;

    public Material GreenMat;
    public Material RedMat;

    public GameObject GreenLight1;
    public GameObject GreenLight2;
    public GameObject GreenLight3;
    public GameObject GreenLight4;

    public GameObject RedLight1;
    public GameObject RedLight2;
    public GameObject RedLight3;
    public GameObject RedLight4;


    // Use this for initialization
    void Start()
    {
        barrier1_2_OPEN();
    }


    void OnTriggerEnter(Collider Col)
    {
        // Names are compared exactly, so renaming either trigger object or either train in the
        // scene stops the switch from happening.
        if (gameObject.name == "MainMenuClosed")
        {
            if (Col.gameObject.name == "train1" || Col.gameObject.name == "train2")
            {
                barrier1_2_CLOSED();
            }
        }
    }

    void OnTriggerExit(Collider Col)
    {
        if (gameObject.name == "MainMenuOpen")
        {
            if (Col.gameObject.name == "train1" || Col.gameObject.name == "train2")
            {
                barrier1_2_OPEN();
            }
        }
    }


    /// <summary>
    /// The two states mirror each other. Each barrier rotated to -90 on x here sits at 0 in the
    /// open state, and the reverse. The red and green materials and lights also swap between pair
    /// 1–2 and pair 3–4.
    /// </summary>
    void barrier1_2_CLOSED()
    {
        Barrier1.transform.rotation = Quaternion.Euler(0, 180, 0);
        Barrier2.transform.rotation = Quaternion.Euler(0, 0, 0);
        Barrier3.transform.rotation = Quaternion.Euler(-90, 90, 0);
        Barrier4.transform.rotation = Quaternion.Euler(-90, 270, 0);

        // Each barrier needs a first child that itself has a first child with a MeshRenderer.
        // GetChild throws if the hierarchy is shallower than that.
        Barrier1.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer>().material = RedMat;
        Barrier2.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer>().material = RedMat;

        Barrier3.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer>().material = GreenMat;
        Barrier4.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer>().material = GreenMat;

        GreenLight1.SetActive(false);
        GreenLight2.SetActive(false);
        GreenLight3.SetActive(true);
        GreenLight4.SetActive(true);

        RedLight1.SetActive(true);
        RedLight2.SetActive(true);
        RedLight3.SetActive(false);
        RedLight4.SetActive(false);

    }

    void barrier1_2_OPEN()
    {
        Barrier1.transform.rotation = Quaternion.Euler(-90, 180, 0);
        Barrier2.transform.rotation = Quaternion.Euler(-90, 0, 0);
        Barrier3.transform.rotation = Quaternion.Euler(0, 90, 0);
        Barrier4.transform.rotation = Quaternion.Euler(0, 270, 0);

        Barrier1.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer>().material = GreenMat;
        Barrier2.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer>().material = GreenMat;

        Barrier3.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer>().material = RedMat;
        Barrier4.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer>().material = RedMat;

        GreenLight1.SetActive(true);
        GreenLight2.SetActive(true);
        GreenLight3.SetActive(false);
        GreenLight4.SetActive(false);

        RedLight1.SetActive(false);
        RedLight2.SetActive(false);
        RedLight3.SetActive(true);
        RedLight4.SetActive(true);

    }

}
