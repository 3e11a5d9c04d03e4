/*
 * Animates one dropped item and carries its data in item: SetRotation spins it for as long as the
 * static isOpenPlay flag stays true, and ShowNewRes places it at a start point, slides it to a
 * target, drops it to height 0.5, then runs GravityEffect's bounces until it rests at height 0.
 * Each step is a new coroutine started after one fixed update, and the bounce state lives in
 * instance fields.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class DropDownItemAttribute : MonoBehaviour
{
	public LuckyTreeScence.DropDownItem item = new LuckyTreeScence.DropDownItem();
	
	
	private float acceleration = 1f;
	private bool isDown;
	
	private int accelerationCount = 0;
	
	public void SetRotation()
	{
		if (isOpenPlay)
		{
			StartCoroutine(MoveRotation(transform));
		}
	}
	
	static int time = 250;
	static float IntervalTime = 0.5f;
	
	public static bool isOpenPlay = true;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	/// <summary>
	/// 旋转视觉效果
	/// </summary>
	/// <returns>The <see cref="IEnumerator"/>.</returns>
	/// <param name="_o">
	/// A <see cref="Transform"/>
	/// </param>
	IEnumerator MoveRotation(Transform _o)
	{
		if (!isOpenPlay)
		{
			yield break;
		}
		yield return new WaitForFixedUpdate();
		// The angle follows absolute time at 250 degrees per second, so every item spins in step
		// with the others.
		_o.rotation = Quaternion.Euler(0, Time.time * time, 0);
		
		StartCoroutine(MoveRotation(_o));
	}
	
	public void ShowNewRes(Transform _o,Vector3 _targer,Vector3 _pos)
	{
		_o.localPosition= _targer;
		StartCoroutine(MoveObject2(_o,_pos));
	}
	
	IEnumerator MoveObject2(Transform _o,Vector3 _targer)
	{
		yield return new WaitForFixedUpdate();
		_o.localPosition = Vector3.MoveTowards (_o.localPosition, _targer, IntervalTime);
		if (Vector3.Distance(_o.localPosition,_targer)<0.1f)
		{
			
			_targer.y= 0.5f;
			StartCoroutine(MoveObject3(_o,_targer));
			yield break;
		}
		StartCoroutine(MoveObject2(_o,_targer));
	}
	
	IEnumerator MoveObject3(Transform _o,Vector3 _targer)
	{
		yield return new WaitForFixedUpdate();
		_o.localPosition = Vector3.MoveTowards (_o.localPosition, _targer, IntervalTime*2);
		if (Vector3.Distance(_o.localPosition,_targer)<0.1f)
		{
			_targer.y= 1.5f;
			StartCoroutine(GravityEffect(_o,_targer));
			yield break;
		}
		StartCoroutine(MoveObject3(_o,_targer));
	}
	
	
	IEnumerator GravityEffect(Transform _o,Vector3 _targer)
	{
		yield return new WaitForFixedUpdate();
		// Step size is 0.25 times acceleration, which grows while heading to 0 and shrinks while
		// rising, by amounts scaled with accelerationCount, and only while it is positive.
		_o.localPosition = Vector3.MoveTowards (_o.localPosition, _targer, IntervalTime*acceleration*0.5f);
		if (acceleration> 0)
		{
			if (_targer.y==0)
			{
				acceleration+= 0.05f*accelerationCount;	
			}else
			{
				acceleration-=0.1f*accelerationCount;
			}
		}
		if (Vector3.Distance(_o.localPosition,_targer)<0.01f)
		{
			// Trace from 0.5: reach 1.5 (count 1, target 0), reach 0 (count 2, target 1.1), reach
			// 1.1 (count 3, target 0), reach 0 and stop.
			if (accelerationCount>=3)
			{
				_targer.y= 0;
				_o.localPosition = _targer;
				yield break;
			}	
			accelerationCount++;
			isDown= !isDown;
			if (isDown)
			{
				_targer.y= 0;	
			}else
			{
				_targer.y= 1.5f-0.2f*accelerationCount;
			}
		}
		StartCoroutine(GravityEffect(_o,_targer));
	}
	
}
