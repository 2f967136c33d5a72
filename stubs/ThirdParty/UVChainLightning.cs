// Stands in for the asset-store chain lightning effect script: it only keeps the line's two ends.
using UnityEngine;

public class UVChainLightning : MonoBehaviour
{
    public Vector3 start, end;

    public void IniLineRenderer(Vector3 start, Vector3 end)
    {
        this.start = start;
        this.end = end;
    }
}
