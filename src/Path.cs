/*
 * Cycles scene characters through waypoints. Every 0.1 s, for each entry whose role is within 0.5
 * units of its _path marker, the marker jumps to the next point in curpos and the role turns to
 * face it. This code moves only the marker and rotates the role. The coroutine restarts itself
 * while isRoleMove stays true.
 */
using UnityEngine;
using System.Collections;

public class Path : MonoBehaviour
{
    //场景角色位置更换
    [SerializeField]
    private rolePath[] _rolepath;
    //是否移动
    public bool isRoleMove = false;
    void Start()
    {
        SetScenceRoleMove(true);
    }
    public void SetScenceRoleMove(bool isMove)
    {
        isRoleMove = isMove;
        if (isMove)
        {
            // Each call with true starts another coroutine chain, so calling it twice runs two
            // chains.
            StartCoroutine(Move1Update());
        }
    }
     IEnumerator Move1Update()
     {
         if (isRoleMove)
         {
             yield return new WaitForSeconds(0.1f);
             for (int i = 0; i < _rolepath.Length; i++)
             {
                 for (int x = 0; x < _rolepath[i].curpos.Length; x++)
                 {
                     if (Vector3.Distance(_rolepath[i].role.position, _rolepath[i]._path.position) < 0.5f)
                     {
                         _rolepath[i]._path.position = _rolepath[i].curpos[_rolepath[i].curCount];
                         // Wraps to 0 after the last point. With three points, curCount 2 moves
                         // the marker to curpos[2] and then becomes 0.
                         _rolepath[i].curCount = _rolepath[i].curCount >= _rolepath[i].curpos.Length - 1 ? 0 : _rolepath[i].curCount + 1;
                         _rolepath[i].role.LookAt(_rolepath[i]._path);
                     }                
                 }
             }
             StartCoroutine(Move1Update());
         }
     }
     [System.Serializable]
     public class rolePath
     {
         public Transform _path;
         public Transform role;
         public Vector3[] curpos;
         public int curCount;
     }
}
