/*
 * Destroys its own GameObject whenever Over is called.
 */
using System;
using UnityEngine;

public class PeiYang_effect : MonoBehaviour
{
	private void Over()
	{
		UnityEngine.Object.Destroy(base.transform.gameObject);
	}
}
