using UnityEngine;

namespace RenroRex
{
    public class EntityUnderFireData : MonoBehaviour
    {
        /// <summary>
        /// Hit points kept as double so large values do not lose precision.
        /// </summary>
        public double HpMax;//最大生命值
        public double Hp;//当前生命值
        public int Redeem;//赎回价
        public int Divine;//生命值为0是 复活时的价格
 
        public double Shield;//当前护盾值
        public HpBarItem HPBar;//血条
    }
}
