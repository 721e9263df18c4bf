/*
 * A point that can be chained both ways through _next and _prev. The constructors that take vv
 * store that offset and create _rWP at the point plus the offset. _rWP itself gets no offset and
 * no _rWP of its own.
 */
namespace Flie {
    public class WayPoint:Vctr2 {
        public WayPoint _next;
        public WayPoint _prev;
        public Vctr2 _vV;
        public WayPoint _rWP;//rotating WayPoint
        public WayPoint(Vctr2 v) {
            X = v.X;
            Y = v.Y;
        }
        public WayPoint(Vctr2 v,Vctr2 vv) {
            X = v.X;
            Y = v.Y;
            _vV = vv;
            _rWP = new WayPoint(v + _vV);
        }
        public WayPoint(float x,float y) {
            X = x;
            Y = y;
        }
        public WayPoint(float x,float y,Vctr2 vv) {
            X = x;
            Y = y;
            _vV = vv;
            _rWP = new WayPoint(this + _vV);
        }
    }
}
