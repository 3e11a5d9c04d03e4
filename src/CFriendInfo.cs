/*
 * Plain public-field record for one friend's data; it has no behaviour.
 */
using UnityEngine;

public class CFriendInfo {
    public string name;
    public int level;
    public bool waterAble;
    public bool pickAble;
    public int country;
    public int userId;
    public int userRoleId;
    public int avataId;
}
