/*
 * Plays a staged entrance. At Start, ShowLop enables the TweenPosition on one and fire together,
 * then on two, three and foure at 0.2 s steps, and then hands over to ShowDao to fade in dao1 and
 * dao2. The helpers' results are used without null checks, so every referenced transform must
 * carry the component its helper fetches.
 */
using UnityEngine;
using System.Collections;

public class Appearances : MonoBehaviour {

    public Transform one, two,three, foure, fire,
        dao1,dao2;
    void Start()
    {

        StartCoroutine(ShowLop());
    }
    IEnumerator ShowLop()
    {
        TweenPosition tweeOne = GetTweenPos(one);
        tweeOne.enabled = true;
        TweenPosition tweeEff1 = GetTweenPos(fire);
        tweeEff1.enabled = true;
        yield return new WaitForSeconds(0.2f);
        TweenPosition twenTwo = GetTweenPos(two);
        twenTwo.enabled = true;
        yield return new WaitForSeconds(0.2f);
        TweenPosition tweeTh = GetTweenPos(three);
        tweeTh.enabled = true;
        yield return new WaitForSeconds(0.2f);
        TweenPosition tweeEff2 = GetTweenPos(foure);
        tweeEff2.enabled = true;
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(ShowDao());
    }
    IEnumerator ShowDao()
    {
        UISprite sp = GetUISprite(dao1);
        UISprite sp2 = GetUISprite(dao2);
        // ShowDao restarts itself every 0.1 s and raises both alphas by 0.2 each round, so from 0
        // it takes about five rounds. Only dao1's alpha decides when to stop. The final Color(1,
        // 1, 1) gives both sprites full white with alpha 1.
        float _alpha = sp.alpha;
        if (_alpha < 1f)
        {
            sp.alpha += 0.2f;
            sp2.alpha += 0.2f;
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(ShowDao());
        }
        else
        {
            sp.color = new Color(1, 1, 1);
            sp2.color = new Color(1, 1, 1);
        }

    }
    TweenPosition GetTweenPos(Transform _tran)
    {
        return _tran.GetComponent<TweenPosition>();
    }
    UISprite GetUISprite(Transform _tran)
    {
        return _tran.GetComponent<UISprite>();
    }
}
