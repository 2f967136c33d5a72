/*
 * Makes the camera follow a target forward along z and shakes it on request. A listener added in
 * Awake turns "ShakeCamera" messages into a strength and a frame count. LateUpdate spends that
 * count, each frame removing the previous random offset before adding a new one.
 */
using UnityEngine;
using static RenroRex.Game;

namespace RenroRex
{
    public class CameraLookAt : MonoBehaviour
    {
        public Vector3 IniLookAtPos;
        public Transform LookAtTransform;
    private Vector3 deltaPos = Vector3.zero;
    private float Level = 10;
    private int ShakeFrames = 0;
    void Awake()
    {
        C_MsgEvent.AddMsgListener(EnumEvenKey.Camera, 
            (EvenK_V p) =>
        {
            if (p.Key == "ShakeCamera")
            {
                if (C_SetData.CameraSnake)
                {
                    // Integer division: a value of 3 gives Level 10, so offsets reach 0.1 units,
                    // and larger values shake harder; values must lie from 1 to 30.
                    Level = 30 / (int)p.Values;
                    // Frames are only added when three or fewer remain, so repeated requests cap a
                    // shake near 13 frames.
                    if (ShakeFrames <= 3)
                    {
                        ShakeFrames += 10;
                    }
                }
            }
        });
    }
        void LateUpdate()
        {
            if (this.LookAtTransform == null)
            {
                return;
            }
            // The camera follows only when the target has moved ahead in z, never back.
            if (LookAtTransform.position.z - transform.position.z > 0.01f)
            {
                transform.position = this.IniLookAtPos + new Vector3(LookAtTransform.position.x, 0, LookAtTransform.position.z);
                // The reposition already discards the old shake offset, so it must not be
                // subtracted again.
                deltaPos = Vector3.zero;
            }
        if (ShakeFrames>0)
        {
            transform.localPosition -= deltaPos;
            deltaPos = Random.insideUnitSphere/ Level;
            transform.localPosition += deltaPos;
            ShakeFrames--;
            // The last offset is taken off when the shake ends.
            if (ShakeFrames == 0)
            {
                transform.localPosition -= deltaPos;
                deltaPos = Vector3.zero;
            }
        }
        }
    }
}
