/*
 * Alternates two child objects every 0.3 seconds: Start shows child 0, then RED_ON and BLUE_ON
 * each swap the pair and schedule each other.
 */
using UnityEngine;

public class AmbulanceLights : MonoBehaviour
{

	void Start ()
	{
		this.Invoke ("RED_ON", 0.3f);
		int i = 0;
		for (i=0; i<=0; i++)
		{
			transform.GetChild (i).gameObject.SetActive (true);
		}
		for (i=1; i<=1; i++)
		{
			transform.GetChild (i).gameObject.SetActive (false);
		}
	}

	private void RED_ON ()
	{
		// Invoke finds the method by its string name, so renaming a method silently breaks the
		// cycle.
		this.Invoke ("BLUE_ON", 0.3f);
		int i = 0;
		for (i=0; i<=0; i++)
		{
			transform.GetChild (i).gameObject.SetActive (false);
		}
		for (i=1; i<=1; i++)
		{
			transform.GetChild (i).gameObject.SetActive (true);
		}
	}

	private void BLUE_ON ()
	{
		this.Invoke ("RED_ON", 0.3f);
		int i = 0;
		for (i=0; i<=0; i++)
		{
			transform.GetChild (i).gameObject.SetActive (true);
		}
		for (i=1; i<=1; i++)
		{
			transform.GetChild (i).gameObject.SetActive (false);
		}
	}
}
