/*
 * Moves units along order paths. Units in Normal state may first get a Move order from FollowMove,
 * toward their FollowPos, or from RandMove, toward a free neighbouring point. For units in Move
 * state with a non-Normal order, ASartFind replans the path at most about once a second. OrderMove
 * then turns the unit toward the next waypoint, drops waypoints within 0.5, and ends the order
 * with SotpMoveOder once the last one is reached. OrderMove only rotates the transform and never
 * changes its position.
 */
using UnityEngine;
using Unity.Entities;
using System.Collections.Generic;

namespace RenroRex
{
    public class B3_AutoOrderMove : ComponentSystem
    {
        private struct Components
        {
            public EntityBaseData entityBase;
            public BuffPathOderData PathOderData;
            public Transform transform;
        }

        protected override void OnUpdate()
        {
            if (Game.C_TempData==null|| Game.C_TempData.Battle.Pause)
            {
                return;
            }
            float deltaTime = Time.deltaTime;
            foreach (var item in GetEntities<B3_AutoOrderMove.Components>())
            {
                if (item.PathOderData.FollowTarget != null)//跟随目标
                {
                    if (item.entityBase.M_State == Enum_Unit_State.Normal)
                    {
                        FollowMove(item);
                    }

                }
                if (item.PathOderData.RandMove)//随机移动
                {
                    if (item.entityBase.M_State == Enum_Unit_State.Normal)
                    {
                        RandMove(item);
                    }
                }
                if (item.entityBase.M_State != Enum_Unit_State.Move)
                {
                    continue;
                }
                if (item.entityBase.M_Order != Enum_Unit_State.Normal)//指令移动
                {
                    ASartFind(item);
                }
                // Checked again because ASartFind may have ended the order through SotpMoveOder,
                // in which case OrderMove is skipped.
                if (item.entityBase.M_Order != Enum_Unit_State.Normal)//指令移动
                {
                    OrderMove(item, deltaTime);
                }
            }
        }

        void ASartFind(Components item)
        {
            if (item.entityBase.M_Order_Piont==null)
            {
                return;
            }
            // LastTime grows in OrderMove. A plan is made when it is 0, or after it passes 1 and
            // is reset, so after the first frame replanning happens roughly once a second.
            if (item.PathOderData.LastTime>1f)
            {
                item.PathOderData.LastTime = 0;
            }
            if (item.PathOderData.LastTime>0)
            {
                return;
            } 
           
            int size = 30;
            Debug.Log("A*寻路");
            Vector3 orderPos = new Vector3(item.entityBase.M_Order_Piont._X, 0, item.entityBase.M_Order_Piont._Z );
            Vector3 toOrder = orderPos - item.transform.position;
            // Far orders jump instead of walking. At 15 or more the unit is placed on its
            // FollowTarget if it has one, and at 30 or more on the order point. Between 15 and 30
            // without a follow target, it plans normally.
            if (toOrder.magnitude >= 15)
            {
                if (item.PathOderData.FollowTarget != null)
                {
                    item.transform.position = item.PathOderData.FollowTarget.transform.position;
                    return;
                }
                toOrder = orderPos - item.transform.position;
                if (toOrder.magnitude >= 30)
                {
                    item.transform.position = orderPos;
                    return;
                }
                            
            }
            // When Function_Condition.RayFwd returns false, the path is just the order point and
            // the grid search is skipped.
            if (!Function_Condition.RayFwd(item.transform, orderPos))
            {
                item.PathOderData.PathPoint.Clear();
                item.PathOderData.PathPoint.Add(orderPos);
                
                return;
            }

            bool[,] Road_Pos = Road(item.transform.position, size);
            Vector2Int iniPos =new  Vector2Int(size,size);
            // Grid cells are offsets from the rounded position plus size. A unit at (10.4, 3.6)
            // with order point (15, 1) starts at cell (30,30) and targets (35,27).
            Vector2Int targetpos= new Vector2Int(Mathf.RoundToInt(orderPos.x)- Mathf.RoundToInt(item.transform.position.x)+ size, Mathf.RoundToInt(orderPos.z)- Mathf.RoundToInt(item.transform.position.z)+ size);
            List<Vector2Int> AstarPath = Function_Battle.AstarPath(iniPos, targetpos, Road_Pos);
            // An empty path ends the order, and the waypoint list below is still rebuilt from it,
            // leaving it empty.
            if (AstarPath.Count == 0)
            {
                SotpMoveOder(item,true);
            }
            else
            {
                item.entityBase.M_AnimState = Enum_UnitAnim.Move;     
            }
                     
            item.PathOderData.PathPoint.Clear();
            for (int i = 0; i < AstarPath.Count; i++)
            {
                // Converts cells back to world x and z by adding the rounded position and
                // subtracting size; waypoints get y 0.
                item.PathOderData.PathPoint.Add(new Vector3(AstarPath[i].x + Mathf.RoundToInt(item.transform.position.x) - size, 0, AstarPath[i].y + Mathf.RoundToInt(item.transform.position.z) - size));
            }
        }
        bool[,] Road(Vector3 pos, int size)
        {
            // For size 30 the grid is 61 by 61. A cell is walkable when a ray cast down from
            // height 5 hits something within 5 units, that is, at or above y 0.
            bool[,] Road_Pos = new bool[size *2+1,size *2+1];
            for (int i = -size; i <= size; i++)
            {
                for (int j = -size; j <= size; j++)
                {
                    if (Physics.Raycast(new Vector3(i+Mathf.RoundToInt(pos.x), 5, j + Mathf.RoundToInt(pos.z)), Vector3.down,5f))
                    {
                        Road_Pos[ i+size, j + size] = true;
                    }
                    else
                    {
                        Road_Pos[i + size, j + size] = false;
                    }
                }
            }
            return Road_Pos;
        }

        void OrderMove(Components item, float deltaTime)
        {
            item.PathOderData.LastTime += deltaTime;
            if (item.PathOderData.PathPoint.Count == 0)
            {
                return;
            }
            // The unit's own y counts in this distance because waypoints sit at y 0.
            if ((item.transform.position - item.PathOderData.PathPoint[0]).magnitude < 0.5f)
            {
                item.PathOderData.PathPoint.RemoveAt(0);
                if (item.PathOderData.PathPoint.Count == 0)
                {
                    SotpMoveOder(item);
                    return;
                }
            }
            else
            {
                item.transform.LookAt(item.PathOderData.PathPoint[0]);
            }
        }
        void RandMove(Components item)
        {
            List<Vector3> view_point = findPathPoint(item.transform, item.entityBase.Size);
            if (view_point.Count > 0)
            {
                // The point is added to any waypoints already there, and no order point is set.
                // While M_Order_Piont is null, ASartFind returns at once and the unit follows this
                // point.
                item.PathOderData.PathPoint.Add(Game.C_RandSeed.Array_RandSelet(view_point, false, 1)[0]);
                item.entityBase.M_Order = Enum_Unit_State.Attack;
                item.entityBase.M_State = Enum_Unit_State.Move;
                item.PathOderData.LastTime = 0;
            }
        }

       

        void FollowMove(Components item)
        {
            if ((new Vector2(item.transform.position.x, item.transform.position.z) - item.PathOderData.FollowPos).magnitude > 1)
            {
                item.entityBase.M_State = Enum_Unit_State.Move;
                item.entityBase.M_Order = Enum_Unit_State.Attack;
                // FollowPos is a Vector2 whose y holds the world z; a unit more than 1 away from
                // it gets a Move order.
                item.entityBase.M_Order_Piont = new Oder_Point(item.PathOderData.FollowPos.x, item.PathOderData.FollowPos.y, Enum_Unit_State.Attack);
            }
        }
        List<Vector3> findPathPoint(Transform self, float size)
        {
            List<Vector3> viewPoint = new List<Vector3>();
            // Probes the four world axes, not the unit's facing; a Size of 2 gives a step of 2.
            float displace = 1 + size / 2;
            if (!Physics.Raycast(self.position, Vector3.forward, displace))//前方没有被阻挡
            {
                viewPoint.Add(self.position + new Vector3(0, 0, displace));//添加视野点
            }
            if (!Physics.Raycast(self.position, Vector3.back, displace))
            {
                viewPoint.Add(self.position + new Vector3(0, 0, -displace));
            }
            if (!Physics.Raycast(self.position, Vector3.left, displace))
            {
                viewPoint.Add(self.position + new Vector3(-displace, 0, 0));
            }
            if (!Physics.Raycast(self.position, Vector3.right, displace))
            {
                viewPoint.Add(self.position + new Vector3(displace, 0, 0));
            }
            return viewPoint;
        }

        void SotpMoveOder(Components item,bool anim=true)
        {
            Debug.Log(item.entityBase.M_Order_Piont);
           
            // Only Hero and Unit types with Carp 1 report HeroMoveFinish when their order ends.
            if (item.entityBase.Carp==1)
            {
                if (item.entityBase.Type==Enum_UnitType.Hero|| item.entityBase.Type == Enum_UnitType.Unit)
                {
                
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.HeroState, new EvenK_V("HeroMoveFinish", 0));                  
                }
            }       
            item.entityBase.M_State = Enum_Unit_State.Normal;
            item.entityBase.M_Order_Piont = null;
            item.entityBase.M_Order = Enum_Unit_State.Normal;
            item.PathOderData.LastTime = 0;
            item.PathOderData.PathPoint.Clear();
            if (anim)
            {
                item.entityBase.M_AnimState = Enum_UnitAnim.Idle;
            }        
        }
    }
}
