/*
 * Moves a named child along a parabola of the form y squared equals 2p times x plus n, which
 * passes through the child's start and the target. It moves in x steps of 2, one step per short
 * coroutine wait, until x reaches the target.
 */
using UnityEngine;
using System.Collections;

public class RouteTrack : MonoBehaviour {

    [SerializeField]
    private string sFlightObj;

    private Transform childObj;
    [SerializeField]
    private Vector3 pos;
    [SerializeField]
    private Transform tran;
    float p;
    float n;
	void Start () {
        // The child is found by name once, so FlightCoefficient does nothing visible if no child
        // of that name exists.
        childObj = transform.Find(sFlightObj);
	}
    public void FlightCoefficient(Vector3 _pos)
    {
        if (childObj != null)
        {
            childObj.GetComponent<EasyMotion2D.SpriteRenderer>().enabled = true;
            if (childObj.position.x != _pos.x)
            {
                // Solves the two point equations for p and then n: from (0,2) to (4,0), this gives
                // p of -0.5 and n of 4.
                p = ((childObj.position.y * childObj.position.y - _pos.y * _pos.y)) / (-2 * _pos.x + 2 * childObj.position.x);
                n = (childObj.position.y * childObj.position.y) - 2 * p * (childObj.position.x);
                pos = childObj.position;
            }
        }
        // The coroutine starts even when x already matches; ShowFlight then moves nothing.
        StartCoroutine(ShowFlight(_pos));
    }

    IEnumerator ShowFlight(Vector3 _pos)
    {
        yield return new WaitForSeconds(0.01f);
        if (childObj != null)
        {
            // Stops when x equals the target. The last step is shortened so it never passes the target.
            if (childObj.position.x != _pos.x)
            {
                if (_pos.x > pos.x)
                {
                    pos.x = Mathf.Min(pos.x + 2, _pos.x);
                }
                else
                {
                    pos.x = Mathf.Max(pos.x - 2, _pos.x);
                }
                // The sign of the previous y picks the branch: with the example above, y goes from
                // 2 to about 1.414 at x 2, then to 0 at x 4.
                if (pos.y > 0)
                {
                    pos.y = System.Convert.ToSingle(System.Math.Sqrt(2 * p * pos.x + n));
                }
                else
                {
                    pos.y = -System.Convert.ToSingle(System.Math.Sqrt(2 * p * pos.x + n));
                }
                childObj.position = pos;
                // Each step starts the next coroutine until x equals the target.
                if (pos.x != _pos.x)
                    StartCoroutine(ShowFlight(_pos));
            }
        }

    }

    // Update is called once per frame
    void Update () {
	
	}
}
