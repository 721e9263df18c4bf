/*
 * A doubly linked list of WayPoint objects, with head _start, tail _end and a count Len that every
 * add and remove updates. Points are chained through their own _prev and _next fields, so adding
 * one WayPoint to two Ways would overwrite its links. CopyTo rebuilds a path in another Way, point
 * by point, from coordinates.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flie
{
    /// <summary>
    /// this here is a class that stand for a way
    /// </summary>
    public class Way
    {
        public WayPoint _start, _end;
        public int Len;

        public Way()
        {
            _start = null;
            _end = null;
            Len = 0;
        }

        /// <summary>
        /// add new way point in the end
        /// </summary>
        public void AddEnd(float x, float y)
        {

            WayPoint wp = new WayPoint(x, y);
            // Len, not _start, decides whether the way is empty.
            if (Len == 0)
            {
                _start = wp;
                _end = _start;
            }
            else
            {
                wp._prev = _end;
                _end._next = wp;
                _end = wp;
                _end._next = null;
            }
            Len++;
        }

        /// <summary>
        /// add as the end. it is a way point
        /// </summary>
        public void AddEnd(WayPoint wp)
        {

            // On an empty way, wp keeps whatever _prev and _next it already had.
            if (Len == 0)
            {
                _start = wp;
                _end = _start;
            }
            else
            {
                wp._prev = _end;
                _end._next = wp;
                _end = wp;
                _end._next = null;
            }
            Len++;
        }

        /// <summary>
        /// add new way point in the start
        /// </summary>
        public void AddStart(float x, float y)
        {
            WayPoint wp = new WayPoint(x, y);
            AddStart(wp);
        }

        /// <summary>
        /// add new way point in the start
        /// </summary>
        public void AddStart(WayPoint wp)
        {
            if (Len == 0)
            {
                _start = wp;
                _end = _start;
            }
            else
            {
                wp._next = _start;
                _start._prev = wp;
                _start = wp;
                _start._prev = null;
            }
            Len++;
        }

        public void AddBefore(WayPoint wp, WayPoint wpIn)
        {
            wpIn._prev = wp._prev;
            // wp must already be in this way. If wp was the first point, wpIn becomes _start. _end
            // never changes, because inserting before a point cannot create a new last point.
            if (wp._prev == null)
            {
                _start = wpIn;
            }
            else
            {
                wp._prev._next = wpIn;
            }
            wp._prev = wpIn;
            wpIn._next = wp;
            Len++;
        }

        public void RemoveStart()
        {
            // With one point left, both ends are cleared. Calling this on an empty way also clears
            // them, but drives Len to -1.
            if (Len > 1)
            {
                _start = _start._next;
                _start._prev = null;
            }
            else
            {
                _start = null;
                _end = null;
            }
            Len--;
        }
        public void RemoveEnd()
        {
            if (Len > 1)
            {
                _end = _end._prev;
                _end._next = null;
            }
            else
            {
                _start = null;
                _end = null;
            }
            Len--;
        }

        /// <summary>
        /// copy the way to the parameter way
        /// </summary>
        public void CopyTo(Way w)
        {
            // New WayPoints are built from X and Y alone and appended, so w keeps its existing
            // points and shares no nodes with this way.
            if (Len == 0)
            {
                throw new Exception("Way.CopyTo:Len==0");
            }
            else
            {
                WayPoint wp = _start;
                w.AddEnd(wp.X, wp.Y);
                while (wp._next != null)
                {
                    wp = wp._next;
                    w.AddEnd(wp.X, wp.Y);
                }
            }
        }
    }
}
