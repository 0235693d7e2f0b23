/*
 * Holds one target's direction, speed, level and flow values, with a copy constructor and a
 * comparison that orders targets fastest first.
 */
namespace NorreRen
{
    using System;

    public class Target : IComparable
    {
        public int dir;
        public int precSpeed;
        public int speed;
        public int level;
        public int waterLevel;
        public int discharge;

        public Target(Target target)
        {
            this.dir = target.dir;
            this.precSpeed = target.precSpeed;
            this.speed = target.speed;
            this.level = target.level;
            this.waterLevel = target.waterLevel;
            this.discharge = target.discharge;
        }

        public Target()
        {
        }

        /// <summary>
        /// Returns other minus this, so a sort puts higher speeds first: with this at 10 and other
        /// at 30 the result is 20, placing this after. Null counts as smaller, and a non-Target
        /// argument throws InvalidCastException.
        /// </summary>
        public int CompareTo(object o)
        {
            if (o == null)
                return 1;

            Target otherTarget = (Target)o;
            return otherTarget.speed - this.speed;
        }

    }
}
