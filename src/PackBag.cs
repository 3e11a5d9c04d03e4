/*
 * Four fixed bag categories of 100 itemInfo slots each; slots start null.
 */
using UnityEngine;

/// <summary>
/// 背包物品存储类
/// </summary>
public class PackBag
{
    public itemInfo[] weapon =  new itemInfo[100];
    public itemInfo[] props = new itemInfo[100];
    public itemInfo[] material = new itemInfo[100];
    public itemInfo[] jade = new itemInfo[100];
}
