/*
 * Steers homing objects toward TrackTarget. TrackStartTime first counts down as a delay. The
 * object then turns its forward vector toward the target for TrackTime seconds at about TrackSpeed
 * degrees per second.
 */
using UnityEngine;
using Unity.Entities;

namespace RenroRex
{
    public class D2_TrackRotationSystem : ComponentSystem
    {
        private struct Components
        {
            public TrackMoveData TrackMove;
            public Transform Transform;
        }

        protected override void OnUpdate()
        {
            float Delta_T = Time.deltaTime;
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause) return;
            foreach (var item in GetEntities<Components>())
            {
                if (item.TrackMove.TrackTarget == null) continue;
                // During the delay the object keeps its heading.
                if (item.TrackMove.TrackStartTime > 0)
                {
                    item.TrackMove.TrackStartTime -= Delta_T;
                    continue;
                }
                // Once TrackTime runs out, the heading is left fixed.
                if (item.TrackMove.TrackTime <= 0)
                    continue;
                item.TrackMove.TrackTime -= Delta_T;

                var direction = item.TrackMove.TrackTarget.position - item.Transform.position;
                var nextDirection = direction.normalized;
                var angle = Vector3.Angle(item.Transform.forward, nextDirection);
                // This is the time needed to close the angle at TrackSpeed. A Slerp fraction of
                // Delta_T / time turns about TrackSpeed * Delta_T degrees per frame: an angle of
                // 90 at speed 180 gives 0.5 s, and a 0.02 s frame turns 3.6 degrees.
                var time = angle / item.TrackMove.TrackSpeed;
                // Nearly aligned objects snap exactly to the target direction.
                if (time < 0.001f)
                {
                    item.Transform.forward = nextDirection;
                    continue;
                }
                item.Transform.forward = Vector3.Slerp(item.Transform.forward, nextDirection, Delta_T / time).normalized;             
            }
        }
    }
}
