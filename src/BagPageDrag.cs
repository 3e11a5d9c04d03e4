/*
 * Pages a horizontal panel one MOVE_RANGE at a time, with page 1 at x = 0 and later pages at
 * negative multiples of MOVE_RANGE. Drag checks that the panel rests on a page boundary and has a
 * page to go to. It then starts SetPlanelPos to slide there in ten steps and reports the new
 * 1-based page to the bag UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 背包物品拖拽类
/// </summary>
public class BagPageDrag:MonoBehaviour
{
    private int endPoint = 0;
    private int beginPoint = 0;
    public int MOVE_RANGE = 705;
    public int MOVE_PER_STEP = 5;
    private bool dragable = false;    
    private bool isMoved = false;
   
    private bool direction = false;//true:负方向 false:正方向
    private Vector3 _pos = Vector3.zero;

	
    void Start()
    {	
    }
	
    void Update()
    {
    }

    /// <summary>
    /// Shifts x by one step every 0.01 s and restarts itself until x reaches _endPos. With
    /// MOVE_RANGE 705 a step is 70.5, so ten steps land exactly on the next boundary.
    /// </summary>
    private IEnumerator SetPlanelPos(float _endPos,float _moveRange ,bool _direction)
    {
        yield return new WaitForSeconds(0.01f);
        transform.localPosition = new Vector3(transform.localPosition.x + _moveRange, transform.localPosition.y, transform.localPosition.z);
        if (_direction)
        {
            if (transform.localPosition.x > _endPos)
            {
                StartCoroutine(SetPlanelPos(_endPos, _moveRange, _direction));
            }
        }
        else
        {
            if (transform.localPosition.x < _endPos)
            {
                StartCoroutine(SetPlanelPos(_endPos, _moveRange, _direction));
            }
        }
        // Clearing isMoved after the first step does not let a second page turn start mid-slide,
        // because Drag rejects any x that is not a multiple of MOVE_RANGE.
        isMoved = false;
    }

    public void Drag(bool direction)
    {
        if (isMoved)
            return;
        isMoved = true;
        
        beginPoint = (int)transform.localPosition.x;
        
        
        if (beginPoint % MOVE_RANGE != 0)
        {
            isMoved = false;
            return;
        }
        int curPage = beginPoint / MOVE_RANGE;
        endPoint = (int)transform.localPosition.x;
        int page = 1;

        // true slides toward negative x, to the next page; false slides back toward 0.
        if (direction)
        {
            int maxPage = transform.GetChildCount()-1;
            // With 3 children maxPage is 2, so at curPage -2 (page 3) there is no next page and
            // nothing moves.
            if (curPage <= -maxPage)
            {
                isMoved = false;
                return;
            }
            endPoint -= MOVE_RANGE;
            // Example: from x = 0 (curPage 0, page 1) the target is -705 and page becomes 2; going
            // back from curPage -2 (page 3) gives page 2.
            page = Math.Abs(curPage)+1+1 ;
        }
        else
        {
            if (curPage >= 0)
            {
                isMoved = false;
                return;
            }
            endPoint += MOVE_RANGE;
            page = Math.Abs(curPage) + 1 - 1;
        }
        dragable = true;        
        this.direction = direction;
        
        float moveRange = ((float)(endPoint - beginPoint)) / 10;
        StartCoroutine(SetPlanelPos(endPoint, moveRange, direction));
        UISystemManager.uiManager.bagUI.SetCurPage(page);
    }


}
