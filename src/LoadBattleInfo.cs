/*
 * Holds inspector-set player and enemy position arrays, a path and a Scence string, together with
 * plain data types for a battler, its main role and the heroes it shows.
 */
using UnityEngine;

public class LoadBattleInfo : MonoBehaviour
{
    [SerializeField]
    Vector3[] PlayerPos, EnemyPos;
    [SerializeField]
    private string path;
    [SerializeField]
    private string Scence;
    /// <summary>
    /// Groups one side's type, its main role and its heroes; the two nested structs are value
    /// types, so assigning them copies every field.
    /// </summary>
    public class CBattlerRoleInfo
    {
        public int type;
        public RoleBattlerUI roleInfo;
        public CAppearancesRoleInfo[] heros;
    }
    public struct CAppearancesRoleInfo
    {
        public int id;
        public int htes;
        public int fight;
        public int quality;
        public int pos;
        public int level;
        public string weaponIndex;
    }
    public struct RoleBattlerUI
    {
        public string name;
        public int sex;
        public int type;
        public string hearder;
        public int level;
        public int skill;
        public string weaponIndex;
        public string armor;
        public int trinket1;
        public int trinket2;
    }
}
