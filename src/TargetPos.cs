/*
 * Each physics step matches Target's rotation and sits at Pos in Target's local space.
 */
using UnityEngine;

namespace RenroRex
{
public class TargetPos : MonoBehaviour
{
    public Transform Target;
    public Vector3 Pos;
    void FixedUpdate()
    {
        transform.rotation = Target.rotation;
        transform.position = Target.TransformPoint(Pos);
    }

}
}
