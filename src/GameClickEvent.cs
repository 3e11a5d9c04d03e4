using UnityEngine;


/// <summary>
/// Holds no fields and its LateUpdate does nothing.
/// </summary>
public class GameClickEvent : MonoBehaviour
{
		

		

	
		// Update is called once per frame
		void LateUpdate ()
		{

		}


		
		
}
