/*
 * Finds where an object touches a line: within radius + 60, HandleCross takes the point where a
 * perpendicular through the object's position meets the line and, if that point is on the line and
 * close enough, stores the line and a push speed and returns it; otherwise null.
 */
namespace Flie
{
    public class Collision
    {
        public static Vctr2 Handle(Fliebject fb, Line l)
        {
            Vctr2 a = fb._PosMap;
            float dis = a.DisTo(l);
            if (dis < fb._Radius + 60)
            {
                return HandleCross(fb, l, a, dis);
            }
            return null;
        }
        public static Vctr2 HandleCross(Fliebject fb, Line l, Vctr2 pos, float dis)
        {
            Vctr2 d = l._v2d.Rotate(-Nature._halfPi);
            Vctr2 crs = Nature.Cramer(new Line(pos, d, 1), l);
            if (crs.IsOnLine(l))
            {
                fb._currentNearLine = l;
                float contactRadius = fb._Radius;
                // Objects under radius 10 get 20 extra reach, so radius 5 at distance 15 still
                // counts, with push length 5 - 15 = -10.
                if (fb._Radius < 10) contactRadius += 20;
                if (dis < contactRadius)
                {
                    fb._fixSpd = d.Direction() * (fb._Radius - dis);
                    return crs;
                }
            }
            return null;
        }
    }
}
