/*
 * Drives a unit's Animator from the state held in the EntityBaseData on its parent object.
 * C_IniAnmator links the two and must run before the first LateUpdate, which reads that data.
 * LateUpdate compares the unit's animation state with the one last applied. Only when it differs
 * does it set playback speed and weapon trails from the unit state, then switch the Animator's
 * bool parameters so that one state flag is on.
 */
using UnityEngine;

namespace RenroRex
{
public class AnimatorPlay : MonoBehaviour
{
    public Animator anim;
    public Transform Shadow;
    public MeleeWeaponTrail[] Trail;

    private string lastAnim;
    private string nextAnim;
    private EntityBaseData basedata;
    /// <summary>
    /// Last animation state acted on; LateUpdate does nothing while the entity's state still equals
    /// it.
    /// </summary>
    private Enum_UnitAnim LastState;
    //初始化
    public void C_IniAnmator()
    {
        lastAnim = nameof(Enum_UnitAnim.Idle);
        basedata = transform.parent.GetComponent<EntityBaseData>();
        // Registers this player on the entity so other code holding the entity can reach it.
        basedata.M_AnimatorPlay = this;
        // Heroes get this shadow hidden when the HeroShadow setting is on; other units always show
        // it.
        if (basedata.Type == Enum_UnitType.Hero && Game.C_SetData.HeroShadow)
        {
            Shadow.gameObject.SetActive(false);
        }
        else
        {
            Shadow.gameObject.SetActive(true);
        }
    }
    void LateUpdate()
    {
        if (LastState!= basedata.M_AnimState)
        {
            // Speed and trails follow the unit state, not the animation state, so trails keep
            // emitting through any animation change made while attacking.
            if (basedata.M_State== Enum_Unit_State.Attack)
            {
                ChangeTrail(true);
                if (basedata.M_MainWeapon.WeaponType==1)
                {
                    // Weapons of type 1 play attacks five times faster; other weapons, and all
                    // non-attack states, play at speed 1.
                    anim.speed = 5;
                }
                else
                {
                    anim.speed = 1;
                }
            }
            else
            {
                anim.speed = 1;
                ChangeTrail(false);
            }
            switch (basedata.M_AnimState)
            {
                case Enum_UnitAnim.Move:
                    ChangeAnim(nameof(Enum_UnitAnim.Move));
                    break;
                case Enum_UnitAnim.Attack:
                    // The attack variant is drawn from the weapon's AnimType array with Unity's
                    // random rather than the seed, and is set before the Attack flag turns on;
                    // AnimType needs at least one entry.
                    anim.SetInteger("AttackType", Game.C_RandSeed.Array_RandSelet(basedata.M_MainWeapon.AnimType, false ,1)[0]);
                    ChangeAnim(nameof(Enum_UnitAnim.Attack));
                    break;
                case Enum_UnitAnim.Idle:
                    ChangeAnim(nameof(Enum_UnitAnim.Idle));
                    break;
                case Enum_UnitAnim.Enter:
                    ChangeAnim(nameof(Enum_UnitAnim.Enter));
                    break;
                case Enum_UnitAnim.Hut:
                    // The Hut state drives the Animator parameter named "Hit".
                    ChangeAnim("Hit");
                    break;
                default:
                    break;
            }
            // Recorded for every state, including ones the switch leaves without a parameter
            // change.
            LastState = basedata.M_AnimState;
        }
    }
    private void ChangeTrail( bool show)
    {
        for (int i = 0; i < Trail.Length; i++)
        {
            if (show)
            {
                Trail[i].Emit = true;  //拿武器专用
            }
            else
            {
                Trail[i].Emit = false;
            }
        }
    }
    private void ChangeAnim(string nextAnim)  //改变动画状态的知己
    {
        // Clears the previous flag first; lastAnim starts as Idle, so the first switch turns Idle
        // off.
        anim.SetBool(lastAnim, false);
        lastAnim = nextAnim;
        anim.SetBool(nextAnim, true);
    }
    
}
}
