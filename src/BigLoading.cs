/*
 * Shows a loading screen with a random hint and a progress bar that advances one step per frame.
 * InitInfo picks the hint, clears LoadRes.isLoadingComplete and starts SetLoading. SetLoading
 * moves the panel center from x = -800 toward 0 and holds just below 0 until that flag is set. It
 * then destroys the screen and frees unused assets.
 */
using UnityEngine;
using System.Collections;

public class BigLoading : MonoBehaviour {

    [SerializeField]
    private UILabel label;
    [SerializeField]
    private UILabel warm;
    float cenPos;
    private Vector2 _pos=new Vector2(-800,-265);
	// Use this for initialization
    public void InitInfo()
    {
        set_mes();
        LoadRes.isLoadingComplete = false;
        StartCoroutine( SetLoading());
    }


    void set_mes()
    {
        WarmmingInfo[] infos = _System.dateBase._warmming;
        int count = infos.Length;
        int _index = Random.Range(0, count);

        
        if (count == 0 || _index < 0)
            return;

        if (warm == null)
            return;

        warm.text = (string)infos[_index].tex;
    }
    private  IEnumerator  SetLoading()
    {
        yield return new WaitForEndOfFrame();
		transform.FindChild("Panel").GetComponent<UIPanel>().SetCen(_pos);
        // Maps the center x to a percentage: -800 gives 0 and -50 gives 93.75.
        cenPos = (1-_pos.x / -800f)*100;
        label.text = cenPos.ToString() + "%";
        // Starting at -800 with steps of 30, the bar reaches -50 after 25 frames. It then polls
        // every half second.
        if (_pos.x <= -60)
        {
            _pos.x += 30;
            StartCoroutine( SetLoading());
        }
        else if (_pos.x > -60 && _pos.x<0)
        {
            if (LoadRes.isLoadingComplete)
            {
                _pos.x += 60;
                StartCoroutine( SetLoading());
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
                StartCoroutine( SetLoading());
            }
        }
        else if (_pos.x >= 0)
        {
            Destroy(transform.gameObject);
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }
	
}
