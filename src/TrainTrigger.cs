/*
 * Runs one train. On start it hides the fire effect and gives the train a random look. Reaching
 * its own reset trigger asks GamePlayManager to reset that train, then picks a new look. A red
 * indicator mesh is shown while the train is inside it and hidden when it leaves. A collision puts
 * fire at the contact point, mutes the train's AudioSource, reports mission failure and, 1.5
 * seconds later, plays CrashSiern on Center's AudioSource.
 */
using UnityEngine.UI;
using UnityEngine;

public class TrainTrigger : MonoBehaviour
{
    public AudioClip TrainNoise, CrashSiern;
    public GameObject Center;
    public GameObject fire;
    AsyncOperation async = null;

    void Start()
    {
        fire.SetActive(false);
        ChangeMatOfTrain();
    }

    private void OnCollisionEnter(Collision Col)
    {
        fire.SetActive(true);
        // Only the first contact point is used to place the fire, even when the collision reports
        // several.
        fire.transform.position = Col.contacts[0].point;
        gameObject.GetComponent<AudioSource>().enabled = false;
        GamePlayManager.Instance.MissionFailed();

        // Invoke finds the method by its string name, so renaming CrashSirenSound silently stops
        // the siren.
        Invoke("CrashSirenSound", 1.5f);
    }
    void CrashSirenSound()
    {
        AudioSource Source = Center.GetComponent<AudioSource>();
        Source.clip = CrashSiern;
        Source.volume = .1f;
        Source.Play();
    }
    private void OnTriggerEnter(Collider Col)
    {
        // Both the trigger name and this object's name must match, so train1 ignores
        // TRAIN_TRIGGER2 and train2 ignores TRAIN_TRIGGER1.
        if (Col.transform.name == "TRAIN_TRIGGER1" && this.gameObject.name == "train1")
        {
            GamePlayManager.Instance.ResetTrain1();
            ChangeMatOfTrain();
        }
        else if (Col.transform.name == "TRAIN_TRIGGER2" && this.gameObject.name == "train2")
        {
            GamePlayManager.Instance.ResetTrain2();
            ChangeMatOfTrain();
        }
        else if (Col.transform.name == "RED_IND_TRAIN")
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(TrainNoise, 1f);

            Col.GetComponent<MeshRenderer>().enabled = true;
        }
    }
    void ChangeMatOfTrain()
    {
        // The integer Random.Range excludes its maximum, so MatType is 1 to 5 and loads the
        // Resources material named "1" to "5".
        int MatType = Random.Range(1, 6);
        Material Mat = Resources.Load(MatType.ToString(), typeof(Material)) as Material;
        transform.GetChild(0).GetComponent<MeshRenderer>().material = Mat;
        transform.GetChild(1).GetComponent<MeshRenderer>().material = Mat;
        transform.GetChild(2).GetComponent<MeshRenderer>().material = Mat;
        transform.GetChild(3).GetComponent<MeshRenderer>().material = Mat;

        // BrickType is 1 to 4, so children 0 to 3 are shown three times in four, and child 4 alone
        // once in four. The train needs at least five children.
        int BrickType = Random.Range(1, 5);
        if (BrickType == 1 || BrickType == 2 || BrickType == 3)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
            transform.GetChild(4).gameObject.SetActive(false);
        }
        if (BrickType == 4)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(3).gameObject.SetActive(false);
            transform.GetChild(4).gameObject.SetActive(true);
        }
    }
    private void OnTriggerExit(Collider Col)
    {
        if (Col.transform.name == "RED_IND_TRAIN")
        {
            Col.GetComponent<MeshRenderer>().enabled = false;
        }
    }

}
