/*
 * Drives the watering effects from flags polled in `Update`. When `eventdo` reaches 1, the method
 * named by `_event` runs through `SendMessage`. `water` then sets `eventdo` on the `waterEvent`
 * object, so that object's `waterevent` runs on its next frame. It shows a sprite animation for
 * `waterEventWateTime` seconds and then destroys that object's grandparent.
 */
using UnityEngine;
using System.Collections;

public class LuckyTreeEff : MonoBehaviour {

    public enum moth
    {
        water,
        waterevent,
    }

    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private Transform waterEvent;
    private float waterEventWateTime = 1;

    public float eventdo = 0;
    public moth _event;
    public bool play = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (eventdo >= 1)
        {
            // `ToString` yields "water" or "waterevent", so enum values must match the method
            // names below.
            transform.SendMessage(_event.ToString());
            eventdo = 0;
        }
        if(play)
        {
            PlayWater();
            play = false;
        }
	}

    void PlayWater()
    {
        Animation wateranim = transform.GetComponent<Animation>();
        wateranim.enabled = true;
        icon.enabled = true;
        wateranim.Play();
    }

    void water()
    {
        waterEvent.GetComponent<LuckyTreeEff>().eventdo = 1;
        // The icon and animation are only hidden after a second if the animation has already
        // stopped.
        if (!animation.isPlaying)
            StartCoroutine(Waterwait());
    }

    IEnumerator Waterwait()
    {
        yield return new WaitForSeconds(1.0f);
        icon.enabled = false;
        transform.GetComponent<Animation>().enabled = false;
    }

    void waterevent()
    {
        StartCoroutine("WaterEvent");
    }

    IEnumerator WaterEvent()
    {
        icon.enabled = true;
        UISpriteAnimation uia = transform.GetComponent<UISpriteAnimation>();
        uia.enabled = true;
        yield return new WaitForSeconds(waterEventWateTime);
        icon.enabled = false;
        uia.enabled = false;
        Destroy(transform.parent.parent.gameObject);
    }
}
