using UnityEngine;

/// <summary>
/// Plays a UI effect: the effect prefab UI/Effect_UI/(name) is put under a parent at a local
/// position.
/// </summary>
public static class Effect_Player
{
    public static void PlayEff(Transform parent, effName name, Vector3 localPosition)
    {
        GameObject prefab = Resources.Load("UI/Effect_UI/" + name) as GameObject;
        GameObject eff = Object.Instantiate(prefab) as GameObject;
        eff.name = prefab.name;
        eff.layer = (int)GameLayer.UI;
        eff.transform.parent = parent;
        eff.transform.localScale = prefab.transform.localScale;
        eff.transform.localPosition = localPosition;
    }
}
