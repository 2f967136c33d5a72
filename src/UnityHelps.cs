/*
 * Adds a recursive child search to GameObject: it tries Find at each level first, then goes
 * depth-first through children in order, returning the first match or null.
 */
using UnityEngine;

namespace RenroRex
{
public static class UnityHelps 
{
    /// <summary>
    /// 寻找递归子对象
    /// </summary>
    public static Transform FindTheChild(this GameObject goParent, string chiildName)
    {
        Transform search = null;
        search = goParent.transform.Find(chiildName);
        if (null == search)
        {
            foreach (Transform item in goParent.transform)
            {
                search = FindTheChild(item.gameObject, chiildName);
                if (null != search)
                {
                    return search;
                }
            }
        }
        return search;
    }
}
}
