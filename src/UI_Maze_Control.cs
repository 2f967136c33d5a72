/*
 * Turns a drag into one of four directions and sends it as a "PlayerMove" message to MazeManager,
 * or sends nothing if the drag is too short.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace RenroRex
{
    using static Game;

    public class UI_Maze_Control : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        Vector2 starPos;
        /// <summary>
        /// Smallest distance, in screen pixels, along the main axis that counts as a move.
        /// </summary>
        float minMove = 3;
        public void OnBeginDrag(PointerEventData eventData)
        {
            starPos = Input.mousePosition;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // The distance is measured with Input.mousePosition at the start and end of the drag,
            // not with the event data.
            float xMove = Input.mousePosition.x - starPos.x;
            float yMove = Input.mousePosition.y - starPos.y;
            int vec = -1;
            // The longer axis wins, and a tie goes to the horizontal branch. Example: a move of
            // (10, -40) is vertical, and -40 < -3 gives Down.
            if (Mathf.Abs(yMove) > Mathf.Abs(xMove))
            {
                if (yMove > minMove)
                {
                    //向上移动
                    vec = (int)EnumDir.Up;
                }
                if (yMove < -minMove)
                {
                    //向下移动
                    vec = (int)EnumDir.Down;
                }
            }
            else
            {
    
                if (xMove < -minMove)
                {
                    //向左移动
                    vec = (int)EnumDir.Left;
                }
                if (xMove > minMove)
                {
                    //向右移动
                    vec = (int)EnumDir.Right;
                }
            }
            // A drag of 3 pixels or less along the main axis leaves vec at -1, so no message is
            // sent.
            if (vec == -1)
            {
                return;
            }
            C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("PlayerMove", vec));
        }

    }
}
