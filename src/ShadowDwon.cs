using UnityEngine;

namespace RenroRex
{
public class ShadowDwon : MonoBehaviour
{
    private float IniPosY;
    private void Awake()
    {
        // Pins the world height to the one the shadow starts at.
        IniPosY = transform.position.y;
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
