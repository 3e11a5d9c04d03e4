using UnityEngine;
using System.Collections;

public class movie_play : MonoBehaviour
{

	[SerializeField]
	private float end_time;
	/// <summary>
	/// Loads the "Selsaren" scene 2.5 s before end_time; with end_time of 10 the load starts at 7.5 s.
	/// </summary>
	IEnumerator go_selsaren ()
	{
		yield return new WaitForSeconds (end_time-2.5f);
		Application.LoadLevel ("Selsaren");
	}

	void Start ()
	{
	}
}
