/*
 * Holds one static GameObject reference, Morale, which code can reach without an instance.
 */
using UnityEngine;

public class SkillManager : MonoBehaviour {
    public static GameObject Morale;
}
