/*
 * On Start, types out this object's text at 10 characters per second.
 */
using UnityEngine;

public class CBeginnersGuide : MonoBehaviour
{
    void Start()
    {
        CShowUI ui_ = new CShowUI();
        ui_.showTypeWriteEffect(transform.gameObject, 10);
        
    }
}
