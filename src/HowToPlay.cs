using UnityEngine;

public class HowToPlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Closes the how-to-play panel this component sits on.
	/// </summary>
	public void TICK()
	{
		gameObject.SetActive (false);
	}
}
