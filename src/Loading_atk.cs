/*
 * A tip window. On Awake it moves itself to the tip layer; on Start it shows the text of a
 * randomly chosen entry from _System.dateBase._warmming on its label. DeleteItself removes the
 * whole object.
 */
using UnityEngine;

public class Loading_atk : MonoBehaviour
{
    bool find_battle = false;
    public UILabel label;
    string mes;
    int count = 0;

    void Awake()
    {
        UISystemManager.uiManager.setlayer(transform, GameLayer.Tip);
    }
    void Start()
    {
        set_mes();
    }
    void set_mes()
    {
        WarmmingInfo[] allwarminginfo = _System.dateBase._warmming;
        int len = allwarminginfo.Length;
        int select = UnityEngine.Random.Range(0, len - 1);
        mes = allwarminginfo[select].tex;
        label.text = mes;
    }
    void Update()
    {
    }
    public void DeleteItself()
    {
        if (transform != null)
        {
            Destroy(transform.gameObject);
        }
    }
}
