using System.Collections.Generic;
using UnityEngine;

namespace RenroRex
{
    /// <summary>
    /// Attachment data: position, angle and type relative to M_ParentTarget.
    /// </summary>
    public class ParentMoveData : MonoBehaviour
    {
        /// <summary>
        /// 隅恛硉
        /// </summary>
        public Vector3 M_Angle;
        /// <summary>
        /// 弇离
        /// </summary>
        public Vector3 M_Pos;
        /// <summary>
        /// 敕斛晤え
        /// </summary>
        public int M_Type;
        /// <summary>
        /// 敕斛籵耋
        /// </summary>
        public Transform M_ParentTarget;
    }

    /// <summary>
    /// Path following order: points to walk, or a target or position to follow, with optional
    /// random movement.
    /// </summary>
    public class BuffPathOderData : MonoBehaviour
    {
        /// <summary>
        /// ≡魄腱沭樹
        /// </summary>
        public List<Vector3> PathPoint = new List<Vector3>();
        /// <summary>
        /// 100->ㄐㄑ
        /// </summary>
        public float LastTime;
        /// <summary>
        /// из跡敕忒隙隅源隅隙隙
        /// </summary>
        public bool RandMove;
        /// <summary>
        /// 跡敕忒隙隅源隅隙隙
        /// </summary>
        public EntityBaseData FollowTarget;
        /// <summary>
        /// 跡敕忒隙隅源隅隙隙
        /// </summary>
        public Vector2 FollowPos;
    }
    /// <summary>
    /// Homing movement toward TrackTarget at TrackSpeed, timed from TrackStartTime.
    /// </summary>
    public class TrackMoveData : MonoBehaviour
    {
        public Transform TrackTarget;
        public float TrackSpeed;
        public float TrackTime;
        public float TrackStartTime;
    }
}
