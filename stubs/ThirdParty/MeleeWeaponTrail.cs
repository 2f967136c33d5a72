// Stands in for the asset-store weapon trail effect script: only the Emit switch the game sets.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
    public bool Emit;
}
