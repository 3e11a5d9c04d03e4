/*
 * Instantiates a prefab from Resources under "UI/Login/" by name and attaches it to a parent with
 * zero position, unit scale and the same name. A missing prefab only logs its path.
 */
using UnityEngine;

public class LoginManager
{
    public LoginManager()
    {
    }
    string path = "UI/Login/";
    public void LoadUI(string _name, Transform _parent)
    {
        GameObject _prefab = Resources.Load(path + _name) as GameObject;
        if (_prefab == null)
        {
            Debug.Log(path + _name);
            return;
        }
        GameObject _item = UnityEngine.Object.Instantiate(_prefab.gameObject) as GameObject;
        _item.transform.parent = _parent;
        _item.transform.localPosition = Vector3.zero;
        _item.transform.localScale = Vector3.one;
        _item.transform.name = _name;
    }
}
