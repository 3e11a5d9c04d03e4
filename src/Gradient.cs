/*
 * Fades the UISprite in from alpha 0.2 to 1.0 in four 0.2 steps, one per fixed update.
 */
using UnityEngine;
using System.Collections;

public class Gradient : MonoBehaviour
{
    // Use this for initialization
    IEnumerator Start()
    {
        transform.GetComponent<UISprite>().alpha = 0.2f;
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForFixedUpdate();
            transform.GetComponent<UISprite>().alpha += 0.2f;
        }
    }
}
