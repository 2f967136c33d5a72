using UnityEngine;

namespace RenroRex
{
public class ShadowDwon : MonoBehaviour
{
    private float IniPosY;
    private void Awake()
    {
        // Stores the local y but compares and writes world y, pinning the world height to that
        // value.
        IniPosY = transform.localPosition.y;
    }
    void LateUpdate()
    {
        if (Mathf.Abs(transform.position.y - IniPosY)>0.01f)
        {
            transform.position = new Vector3(transform.position.x, IniPosY, transform.position.z);
        }
        
    }
}
}
