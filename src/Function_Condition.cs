/*
 * Physics raycast checks that tell a unit whether its movement is blocked, its line to a target is
 * clear, or the ground ahead is missing. RayCollider_X and RayCollider_Z each fan three rays from
 * the unit's ground position toward the x or z side its heading points to. RayCollider fans five
 * rays around the local forward, RayFwd casts three parallel rays toward a target, and RayFly
 * probes the ground ahead; all but RayCollider take their layer mask from MoveMark.
 */
using System;
using UnityEngine;

namespace RenroRex
{
	public static class Function_Condition
	{
		/// <summary>
		/// 向指定方向发射射线, 并返回是否碰撞物体
		/// </summary>
		/// <param name="Size">unit碰撞体积.</param>
		/// <param name="deltaMove">初始速度</param>
        public static bool RayCollider_X(Transform transform, float Size, float deltaMove, int moveType = 1)
        {
            if (Size < 0.01f) { return false; };
            int mask = MoveMark(moveType);

            // A negative deltaMove means moving backward, so the heading turns 180 degrees; the
            // rays reach half the size plus this step.
            float heading = deltaMove < 0 ? (transform.eulerAngles.y + 180) % 360 : transform.eulerAngles.y;
            float distance = Size / 2 + Mathf.Abs(deltaMove);
            // Yaw runs from +z toward +x, so headings 0 to 180 cast at 60, 90, 120 degrees toward
            // +x and others at 240, 270, 300. Yaw 30 with deltaMove -0.5 and Size 2 gives heading
            // 210, rays toward -x, length 1.5.
            int min = heading <= 180 ? 90 : 270;
            int max = min + 30;
            for (int i = -30 + min; i <= max; i += 30)
            {
                float radians = i / 180f * Mathf.PI;
                // Rays start at height 0 under the unit, so only colliders reaching that height
                // are found.
                if (Physics.Raycast(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(Mathf.Sin(radians), 0, Mathf.Cos(radians)), distance, mask))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 向指定方向发射射线, 并返回是否碰撞物体
        /// </summary>
        /// <param name="Size">unit碰撞体积.</param>
		/// <param name="deltaMove">初始速度</param>
        public static bool RayCollider_Z(Transform transform, float Size, float deltaMove, int moveType = 1)
        {
            if (Size < 0.01f) { return false; };
            int mask = MoveMark(moveType);

            float heading = deltaMove < 0 ? (transform.eulerAngles.y + 180) % 360 : transform.eulerAngles.y;
            float distance = Size / 2 + Mathf.Abs(deltaMove);
            // Headings within 90 degrees of +z cast at -30, 0, 30 degrees; the rest at 150, 180,
            // 210 toward -z.
            int min = heading <= 90 || heading >= 270 ? 0 : 180;
            int max = min + 30;
            for (int i = -30 + min; i <= max; i += 30)
            {
                float radians = i / 180f * Mathf.PI;

                if (Physics.Raycast(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(Mathf.Sin(radians), 0, Mathf.Cos(radians)), distance, mask))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 向四周发射射线, 并返回是否碰撞物体
        /// </summary>
        /// <param name="Size">unit碰撞体积.</param>
        public static bool RayCollider(Transform transform, float Size)
        {
            // Sizes under 0.1 never collide here. Rays run from -60 to 60 degrees around the local
            // forward, half the size long, on the default raycast layers since no mask is passed.
            if (Size < 0.1f) { return false; }
            float distance = Size / 2;
            for (int i = -60; i <= 60; i += 30)
            {
                float radians = i / 180f * Mathf.PI;
                Vector3 vec = transform.TransformDirection(new Vector3(Mathf.Sin(radians), 0, Mathf.Cos(radians)));
                if (Physics.Raycast(transform.position, vec, distance))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool RayFwd(Transform transform, Vector3 target)
        {
            bool result = false;
            int mask = MoveMark(1);
            float offset = 0.5f;
            if (Physics.Raycast(transform.position, target - transform.position, (target - transform.position).magnitude, mask))
            {
                result = true;
            }

            // The side origins sit 0.5 to the right and left, (cos y, 0, -sin y) being the right
            // vector at yaw y; all three rays share the centre-to-target direction and length, and
            // each is cast even after an earlier hit.
            if (Physics.Raycast(transform.position + new Vector3(offset * Mathf.Cos(transform.eulerAngles.y * Mathf.PI / 180), 0, -offset * Mathf.Sin(transform.eulerAngles.y * Mathf.PI / 180)), target - transform.position, (target - transform.position).magnitude, mask))
            {
                result = true;
            }

            if (Physics.Raycast(transform.position + new Vector3(-offset * Mathf.Cos(transform.eulerAngles.y * Mathf.PI / 180), 0, offset * Mathf.Sin(transform.eulerAngles.y * Mathf.PI / 180)), target - transform.position, (target - transform.position).magnitude, mask))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 向前方打出一个射线, 如果前方空了, 则判定为会坠机
        /// </summary>
        public static bool RayFly(Transform transform, float Range)
        {
            int maskFrom = MoveMark(1);
            // The ray drops 5 units from 5 above the point Range ahead, so it finds ground only at
            // or above the unit's own height there, and a hit means no crash.
            if (Physics.Raycast(transform.position + new Vector3(0, 5, 0) + transform.forward * Range, Vector3.down, 5f, maskFrom))
            {
                return false;
            }
            // A mask-2 obstacle straight ahead within Range also returns false.
            if (Physics.Raycast(transform.position, transform.forward, Range, MoveMark(2)))
            {
                return false;
            }
            return true;
        }

        #region 地图--区域
        private static int MoveMark(int MoveType)
        {
            // Mask values: case 1 is 1024+2048+4096 = 7168, case 2 is 1024, and any other value
            // adds 512 for 7680.
            switch (MoveType)
            {
				case 1:
					return 0
					| (1 << 10)//11世界地图permanent
					| (1 << 11)//12区域permanent
					| (1 << 12);//13区域interior
				case 2:
					return 0
					| (1 << 10);//11世界地图permanent
                default:
                    return 0
						| (1 << 9)//10地面下有坠机碰撞
						| (1 << 10)//11世界地图permanent
						| (1 << 11)//12区域permanent
						| (1 << 12);//13区域interior
            }
        }
        #endregion
    }
}
