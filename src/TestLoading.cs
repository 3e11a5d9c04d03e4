/*
 * Draws LoadRes.isLoadingComplete as an on-screen label on every GUI pass.
 */
using UnityEngine;

public class TestLoading : MonoBehaviour
{
	
	void Start ()
	{
	
	}
	
	private void OnGUI ()
	{
		GUILayout.Label ("iscomplete: " + LoadRes.isLoadingComplete);
	}
}
