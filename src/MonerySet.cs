/*
 * A MonoBehaviour holding two private string fields, JinBi and YinBi.
 */
using UnityEngine;

public class MonerySet : MonoBehaviour
{
 private string JinBi = "JinBi";
 private string YinBi = "YinBi";
}
