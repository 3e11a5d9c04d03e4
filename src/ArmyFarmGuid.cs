/*
 * Runs a four-step tutorial overlay on the legion farm. Awake loads three localized texts and
 * starts a looping frame animation on the collision texture. Each call to NextStrongGuide moves
 * one step forward: step 1 opens the seed bag and hides the highlight, step 2 shows the finger
 * animation, step 3 shows the last text, and step 4 destroys the overlay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmyFarmGuid : MonoBehaviour
{
    [SerializeField]
    private GameObject round = null;
    [SerializeField]
    private GameObject talking = null;
    [SerializeField]
    private GameObject arrow = null;
    [SerializeField]
    private UISprite finger = null;
    [SerializeField]
    private UILabel talk = null;
    [SerializeField]
    private UITexture collision = null;

    [SerializeField]
    private BoxCollider bg = null;
    [SerializeField]
    private BoxCollider half = null;

    private List<Texture2D> listTexture = new List<Texture2D>();
    private int step = 0;
    /// <summary>
    /// NextStrongGuide sets this before calling NetStep, and NetStep clears it at the end, so a
    /// second advance requested while a step is still running is ignored.
    /// </summary>
    private bool steplock = false;

    private string[] talkTex = new string[3];
    private void Awake()
    {
        talkTex = new string[]{MutliLanguage.GetText("legion_farm_guide_desc_2")
                                ,MutliLanguage.GetText("legion_farm_guide_desc_3")
                                ,MutliLanguage.GetText("legion_farm_guide_desc_4")
                                };
        talk.text = talkTex[0];
        step = 0;
        SetStrongShowEffect();
    }

    private void SetStrongShowEffect()
    {
        // Loads frames R00 to R05 and skips any that fail to load, so the animation has at most
        // six frames.
        for (int i = 0; i < 6; i++)
        {
            Texture2D tex = Resources.Load("UI_Effect/R/R0" + i) as Texture2D;
            if (tex != null)
            {
                listTexture.Add(tex);
            }
        }
        StartCoroutine(PlayEffect(0));
    }

    private IEnumerator PlayEffect(int _count)
    {
        // The enabled check runs both before and after the wait, so disabling collision, as step 1
        // does, ends the animation chain within one 0.1-second interval.
        if(!collision.enabled)
            yield break;
        yield return new WaitForSeconds(0.1f);
        
        if(!collision.enabled)
            yield break;
        collision.material.mainTexture = listTexture[_count];
        // After the last frame the index wraps to the first: with six frames it runs 0 to 5, then
        // back to 0.
        if (_count >= listTexture.Count - 1)
            _count = 0;
        else
            _count++;
        StartCoroutine(PlayEffect(_count));
    }

    private void NetStep()
    {
        switch (step)
        {
            case 1:
                // Calls the seed bag button's own click handler, so the bag opens exactly as if
                // the player had pressed it.
                transform.parent.FindChild("SeedBag").FindChild("btnseedbag").GetComponent<ArmyFarmClick>().OnClick();
                round.SetActiveRecursively(false);
                collision.enabled = false;
                arrow.SetActiveRecursively(false);
                UISystemManager.uiManager.set_enable(talking.transform.FindChild("continute"), true, false);
                talk.text = talkTex[1];
                break;
            case 2:
                talking.SetActiveRecursively(false);
                finger.enabled = true;
                finger.GetComponent<TweenPosition>().enabled = true;
                // Turns off the full background collider and turns on the half one while the
                // finger hint plays.
                bg.enabled = false;
                half.enabled = true;
                break;
            case 3:
                finger.enabled = false;
                finger.GetComponent<TweenPosition>().enabled = false;
                talk.text = talkTex[2];
                talking.SetActiveRecursively(true);
                break;
            case 4:
               // Step 4 ends the guide by destroying its GameObject, so no later step runs.
               Destroy(transform.gameObject);
                break;
        }
        steplock = false;
    }

    private void NextStrongGuide()
    {
        if (steplock)
            return;
        steplock = true;
        step++;
        NetStep();
    }
}
