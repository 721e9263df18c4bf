/*
 * Drives a computer-controlled flyer that forages for stamens, follows its group's leader, and
 * fights or flees other populations. Each Update first sets forage or follow from leadership, then
 * HandleBehavior runs the branch for _flyMode. Most branches end in GoTo, which walks the linked
 * WayPoints of _way, reroutes around borders, and sets _rttn and the Swing pulse on _isAct. When
 * there is no path, Explore builds one along a chain of Border._ways, and FindBorderWay chooses
 * the chain. CrossBorder is the line-of-sight test against Border._list used throughout, and group
 * decisions pass through the _belong population's enemy, afraid, hostile and target-stamen fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    public class NPC:Flyer
    {
        #region 参数
        #region 固有参数
        /// <summary>
        /// Static counter shared by all NPCs; the constructor hands out 1, 2, 3 and so on as _ID,
        /// incrementing it each time.
        /// </summary>
        protected static int _nextID=1;
        /// <summary>
        /// One generator shared by all NPCs, read only by GetHurt to roll whether the group fights
        /// back.
        /// </summary>
        private static Random rd = new Random();
        protected bool _isStartDirect=true;
        protected Vctr2 _directStartPos;
        protected float _currentDirectB;
        protected float _currentDirectK;
        /// <summary>
        /// Number of consecutive Swing calls that report _isAct true before one call reports false;
        /// it starts at _itv2 (10) and GoTo sets it to 8.
        /// </summary>
        protected int _swingItv=10;
        protected int _swingCounter;
        /// <summary>
        /// Counts frames between samples of a visible target's position into _followMemoWay. The
        /// constructor seeds it with _memoItv, so the first frame the target is in sight samples at
        /// once.
        /// </summary>
        protected int _memoCounter;
        protected int _memoItv=5;
        /// <summary>
        /// Of these three, only _itv2 is read, and the constructor copies it into _swingItv.
        /// </summary>
        protected int _itv3=15;
        protected int _itv2=10;
        protected int _itv1=5;
        protected bool _isStartAFollow=true;
        protected float _directStartAngle;
        protected Vctr2 _directStartVctr;
        /// <summary>
        /// Holds at most the last four sampled positions of a visible target; when sight is lost,
        /// GoTo follows this trail as _way.
        /// </summary>
        protected Way _followMemoWay=new Way();
        #endregion
        #region 工作中的参数

        /// <summary>
        /// Current path; when it or _currentWP is null, GoTo steers straight at _des or the target
        /// instead.
        /// </summary>
        public Way _way;
        /// <summary>
        /// Index into Border._ways of the chain being explored; it stays -1 until FindBorderWay
        /// picks one.
        /// </summary>
        protected int _currBWIndex=-1;
        /// <summary>
        /// Waypoint index in the chain where the last Explore leg ends, also set by FindBorderWay;
        /// the next leg's search starts from its neighbour.
        /// </summary>
        protected int _currBWPIndex=-1;
        /// <summary>
        /// Waypoint where exploring this chain began; walking round back to it with no map-edge
        /// hits ends the chain.
        /// </summary>
        protected int _startWPIndex=-1;
        protected int _findItv=10;
        protected int _findCounter=10;
        /// <summary>
        /// Node of _way being steered to; GoTo advances it through _next and may move it off nearby
        /// borders.
        /// </summary>
        public WayPoint _currentWP;
        /// <summary>
        /// One flag per Border._ways chain, set when FindBorderWay picks that chain and cleared all
        /// at once when no unmarked chain can be chosen.
        /// </summary>
        protected bool[] _exploredMark;
        

        
        #endregion
        #region 策略参数
     
        /// <summary>
        /// Set by FindBorderWay when at least one chain is still unmarked.
        /// </summary>
        protected bool _isBWLeft=true;
        /// <summary>
        /// Direction in which the forage branch asks Explore to walk the chain.
        /// </summary>
        private bool _exploreClockwise=true;

        /// <summary>
        /// Explore gives up the current chain once this reaches 2.
        /// </summary>
        private int _reachLimitTime=0;
        /// <summary>
        /// Asks Explore to call FindBorderWay on its next run. ScanStamen also sets it when a
        /// stamen or contest is taken up, so later exploring starts on a fresh chain.
        /// </summary>
        protected bool _isFindAnotherBW=false;
        protected bool _isFindABW=false;

        protected int _ID;
        protected int _friendID;
        protected int[] _friendDegrees = new int[4];

        /// <summary>
        /// Holds at most the flyer's own five latest positions, sampled in GoTo. When a border
        /// hides the current waypoint, GoTo backs up to the newest of these that can still see it.
        /// </summary>
        protected Way _ownWay=new Way();
        private Animation2D _desArrow = MousePointer._pointer1;
        /// <summary>
        /// True while the target is out of sight. Follow and forage count these updates in
        /// _loseTargetTime, and hunt uses the flag to choose between Attack and exploring.
        /// </summary>
        private bool _isLoseTarget=true;
        private int _memoOWItv=10;

        protected int _poorTime;//缺少食物计数

        /// <summary>
        /// ScanStamen and the throttled Scan overloads share _scanCounter, so each does real work
        /// only on every _scanItv-th call made across all of them. With _scanItv at 3, calls 1 and
        /// 2 return early and call 3 scans; at 0 or 1, every call scans.
        /// </summary>
        protected int _scanItv;
        protected int _scanCounter;
        /// <summary>
        /// Part whose position GoTo measures against _des: the body itself, or _mouth while going
        /// for a stamen, so arrival then means the mouth is within 80 of it.
        /// </summary>
        protected Sprite _touchPart;
        #endregion
        #endregion
        #region 运行中变量
        /// <summary>
        /// Counts updates in seize and defend with no enemy flyer to fight; reaching 2 gives up
        /// waiting and turns back to the stamen.
        /// </summary>
        protected int _enemyDisappearTime;
        protected PlantAttachment _currentFood;
        /// <summary>
        /// End of the last Explore leg; the next leg's search and its first segment start here.
        /// When it is null, they start from _posMap.
        /// </summary>
        private Vctr2 _lastWPPos;
        protected float _disToDes;
        #endregion
        /// <summary>
        /// Updates spent with the target out of sight; GoTo resets it whenever the target is
        /// visible.
        /// </summary>
        private int _loseTargetTime;
        private Vctr2 _vToDesC;
        /// <summary>
        /// Latch set once vertical speed passes 15 and cleared only below 10, so GoTo's
        /// level-flight correction does not flicker around a single threshold.
        /// </summary>
        private bool _isSlowDown;
        /// <summary>
        /// Consecutive GoTo calls in which a border hides the current waypoint; above 48, the path
        /// and target are dropped.
        /// </summary>
        private int _loseWPTime;
        private int _memoOWCounter;
        #region 函数
        #region 方法
        /// <summary>
        /// Registers the new flyer in its population's member list and gives it the next ID.
        /// _belong is assigned before FlyModeToForage, which reads _belong._Leader to pick forage
        /// or follow. _exploredMark is sized from Border._ways, so the border chains must exist
        /// before any NPC is built.
        /// </summary>
        public NPC(float x,float y,float ox,float oy,Population belong):
            base(x,y,ox,oy)
        {
            _ID=_nextID++;
            _belong=belong;
            _swingItv=_itv2;
            _belong._Members.AddLast(this);
            _rttn=0;
            _touchPart=this;
            _memoCounter=_memoItv;
            _exploredMark=new bool[Border._ways.Length];
            FlyModeToForage();
            for(int i=0;i<_exploredMark.Length;i++)
            {
                _exploredMark[i]=false;
            }
            _shootMode=Weapon.bullet;
            _mbe = new MarkerPlayerTarget(this);
            _ma = new MarkerHostility(this);
        }
        /// <summary>
        /// Picks the unmarked border chain holding the waypoint nearest the flyer that it can see
        /// directly. It stores that chain in _currBWIndex, stores the waypoint in both
        /// _currBWPIndex and _startWPIndex, and marks the chain. Waypoints 10000 or more away never
        /// win. Example: chain 0 is marked, and chain 1 has visible waypoints 3 at 200 and 5 at
        /// 120, so the result is chain 1 from waypoint 5. If every chain is marked or none has a
        /// visible waypoint, the marks and _reachLimitTime reset and _isFindAnotherBW asks for
        /// another try.
        /// </summary>
        public void FindBorderWay()
        {
            int i,j;
            
            int index=-1;
            float min = 10000f;
            
            // Cleared here, and set again only when the loop meets an unmarked chain.
            _isBWLeft = false;
            for (i = 0; i < Border._ways.Length; i++)
            {
                    if (!_exploredMark[i])
                    {
                        _isBWLeft = true;
                        for (j = 0; j < Border._ways[i].Length; j++)
                        {
                            if (CrossBorder(_posMap, Border._ways[i][j]) == null)
                            {
                                float dis = Border._ways[i][j].DisTo(_posMap);
                                if (dis < min)
                                {
                                    min = dis;
                                    index = i;
                                    // Both indices follow the overall minimum, so they always
                                    // belong to the chain recorded in index.
                                    _currBWPIndex = j;
                                    _startWPIndex = _currBWPIndex;
                                }
                            }
                        }


                    }
            }
            if (index != -1)
            {
                _currBWIndex = index;
                _isFindAnotherBW = false;
                _exploredMark[_currBWIndex] = true;
                _isFindABW = true;
            }
            
            // When no chain is chosen, _currBWIndex keeps its previous value.
            if (!_isBWLeft||index==-1)
            {
                
                for (i = 0; i < _exploredMark.Length; i++)
                {
                    _exploredMark[i] = false;
                }
                _reachLimitTime = 0;
                _isFindAnotherBW=true;
            }
        }
        /// <summary>
        /// Pulses _isAct: it is true while the counter is below _swingItv, then false for one call
        /// before the counter restarts. With _swingItv at 8, calls 1 to 8 give true and call 9
        /// gives false, a nine-call cycle.
        /// </summary>
        public void Swing()
        {
            if(_swingCounter<_swingItv)
            {
                _isAct=true;
                _swingCounter++;
                return;
            }
            
            
            _isAct=false;
            _swingCounter=0;
        }
        
        private bool IsOutOfMap(int i)
        {
            if((Border._ways[_currBWIndex][i].X<Border._minX || Border._ways[_currBWIndex][i].X>Border._maxX))
            {
                _exploreClockwise=!_exploreClockwise;
                _reachLimitTime++;
                _currBWPIndex=i;
                return true;                
            }
            return false;
        }
        /// <summary>
        /// Follows the current path if any is left; otherwise builds the next leg along the chosen
        /// border chain. From _currBWPIndex it walks the chain in the given direction, wrapping at
        /// the ends, until a waypoint is hidden from the start point. The waypoint just before that
        /// one, the last still reachable in a straight line, becomes the leg's end. Legs of 150 or
        /// more get evenly spaced intermediate waypoints. The walk gives up the chain, leaving no
        /// path, when it wraps back to _startWPIndex or _reachLimitTime reaches 2.
        /// </summary>
        public void Explore(bool isClockwise)
        {
            if (_way != null && _currentWP!=null)
            {
                // GoTo can finish or drop the path; in that case, a new leg is built in the same
                // call.
                GoTo();
                if (_way != null && _currentWP != null)
                    return;
            }
            Way way=new Way();
            if (_currBWIndex == -1)
            {
                FindBorderWay();
            }
            // This can run right after the call above; if that call found nothing, it set this
            // flag, so the search is retried at once.
            if(_isFindAnotherBW)
            {
                FindBorderWay();
                _findCounter=0;
            }
            if (_isFindABW)
            {
                _isFindABW = false;
            }
            // Still having no chain means no border waypoint was visible, so the flyer stays
            // without a path this update.
            if (_currBWIndex == -1)
                return;
            
            int i;
            if(isClockwise)
            {
                i=_currBWPIndex+1;
                while(true)
                {
                    if(i==Border._ways[_currBWIndex].Length)
                    {
                        i=0;
                    }
                    // A _reachLimitTime of 0 means no map edge was hit, so arriving back at the
                    // start waypoint means the whole chain was walked.
                    if((i==_startWPIndex && _reachLimitTime==0)||_reachLimitTime>=2)//无路可走
                    {
                        _isFindAnotherBW=true;
                        _reachLimitTime=0;
                        return;
                    }
                    Vctr2 cross;
                    // Searching from the previous leg's end makes each new leg continue where the
                    // last one stopped, not from where the flyer currently is.
                    if(_lastWPPos==null)
                    {
                        cross = _posMap;
                    }
                    else
                    {
                        cross = _lastWPPos;
                    }
                    // A hidden waypoint ends the search; max is the one before it in walking
                    // order, wrapping from index 0 to the last index.
                    if(CrossBorder(cross,Border._ways[_currBWIndex][i])!=null)
                    {
                        int max=i-1;
                        if(max==-1)
                        {
                            max=Border._ways[_currBWIndex].Length-1;
                        }
                        _currBWPIndex = max;
                        Vctr2 v=Border._ways[_currBWIndex][max]._rWP - cross;
                        float dis=v.Mgntd();
                        // Example: dis 350 gives quantity 3 and unit v/3, so points lie about
                        // 116.7, 233.3 and 350 from cross. The last one coincides with the chain
                        // waypoint appended after the loop. Legs under 150 get only the chain
                        // waypoint.
                        if(dis>=150)
                        {
                            int quantity=(int)(dis/100);
                            Vctr2 unit=v/quantity;
                            for(i=1;i<=quantity;i++)
                            {
                                way.AddEnd(new WayPoint(cross + i * unit));
                            }
                        }
                        way.AddEnd(Border._ways[_currBWIndex][max]._rWP);
                        break;
                    }  
                    
                    i++;
                }
            }
            else
            {
                i=_currBWPIndex-1;
                while(true)
                {
                    if(i==-1)
                    {
                        i=Border._ways[_currBWIndex].Length-1;
                    }
                    if((i==_startWPIndex && _reachLimitTime==0)||_reachLimitTime>=2)
                    {
                        _isFindAnotherBW=true;
                        _reachLimitTime=0;
                        return ;
                    }
                    Vctr2 cross;
                    if(_lastWPPos==null)
                    {
                        cross = _posMap;
                    }
                    else
                    {
                        cross = _lastWPPos;
                    }
                    if (CrossBorder(cross,Border._ways[_currBWIndex][i])!= null)
                    {
                        // Mirrors the clockwise case: the last reachable waypoint is the next one
                        // in index order, wrapping the last index to 0.
                        int max = (i + 1) % Border._ways[_currBWIndex].Length;
                        
                        Vctr2 v = Border._ways[_currBWIndex][max]._rWP - cross;
                        float dis = v.Mgntd();
                        if (dis >= 150)
                        {
                            int quantity = (int)(dis / 100);
                            Vctr2 unit = v / quantity;
                            for (i = 1; i <= quantity; i++)
                            {
                                way.AddEnd(new WayPoint(cross + i * unit));
                            }
                        }
                        way.AddEnd(Border._ways[_currBWIndex][max]._rWP);
                        _currBWPIndex=max;
                        break;
                    }  
                    
                    i--;
                }
            }
            // Reached only after a break, so the leg holds at least the chain waypoint and _end is
            // set.
            _lastWPPos = new Vctr2(way._end.X,way._end.Y);

            if (way.Len>0)
            {
                _way = way;                
                _currentWP = _way._start;
            }
            
        }
        /// <summary>
        /// Returns the first border segment in Border._list that the segment from p1 to p2 crosses,
        /// or null when none does; callers treat null as p2 being visible from p1. Nature.Cramer
        /// gives the meeting point of the two lines, and a border counts only when that point
        /// passes IsOnLine for both of them.
        /// </summary>
        public Line CrossBorder(Vctr2 p1,Vctr2 p2)
        {
            foreach (Line borderL in Border._list)
            {
                Line line = new Line(p1, p2);
                Vctr2 cross = Nature.Cramer(line,
                    borderL);
                if (cross != null && cross.IsOnLine(line)
                    && cross.IsOnLine(borderL))
                {
                    return borderL;
                }
            }
            return null;
        }
        #endregion
        #region 属性
        /// <summary>
        /// Distance from _touchPart to _des, as last computed in GoTo.
        /// </summary>
        public float _DisTodes
        {
            get
            {
                return _disToDes;
            }
        }
        #endregion
        #region 行为
        /// <summary>
        /// Steers toward the current destination and is called once per update by most behaviours.
        /// It records breadcrumbs and keeps _des on the current waypoint, detouring or giving up
        /// when a border hides that waypoint. It advances waypoints on arrival and falls back to
        /// the target, or the target's trail, when there is no path. Finally it sets _rttn and
        /// calls Swing. It may clear _target, _way and _currentWP, which callers check afterwards.
        /// </summary>
        protected void GoTo()
        {
            
            // The first sample comes on the 11th call and then one on every 10th, because the
            // counter restarts at 0 and is incremented right after.
            if(_memoOWCounter==_memoOWItv)
            {
                _memoOWCounter=0;
                _ownWay.AddEnd(_posMap.X,_posMap.Y);
                if(_ownWay.Len>5)
                {
                    _ownWay.RemoveStart();
                }
            }
            _memoOWCounter++;
            // Replaces the constructor's interval for as long as the flyer moves under GoTo.
            _swingItv=8;

            //路径判定
            if(_way!=null && _currentWP!=null)
            {

                _des = _currentWP;

                // A border lies between flyer and waypoint. The loop searches the flyer's own
                // breadcrumbs, newest first, for one that can still see the waypoint. It inserts a
                // copy of that breadcrumb before the waypoint and heads there, backing up to a
                // spot the flyer recently occupied.
                if (CrossBorder(_currentWP, _posMap) != null)
                {
                    WayPoint wp = _ownWay._end;
                    while (wp != null)
                    {

                        if (CrossBorder(wp, _currentWP) == null)
                        {
                            _way.AddBefore(_currentWP, new WayPoint(wp));
                            _currentWP = _currentWP._prev;
                            _des = _currentWP;
                            break;
                        }
                        wp = wp._prev;
                    }
                    
                    // Counted on every blocked call, whether or not a detour was found; 49
                    // consecutive blocked calls drop path and target and set _des to the flyer's
                    // own position.
                    _loseWPTime++;
                    if (_loseWPTime > 48)
                    {
                        _way = null;
                        _currentWP = null;
                        _des = _posMap;
                        _loseWPTime = 0;
                        if(_target!=null)
                        {
                            _target=null;
                            
                        }
                    }
                }
                else
                {
                    _loseWPTime = 0;
                }
            }
            
            
            

            if(_way!=null && _currentWP!=null)
            {
                // Measured from _touchPart, so with the mouth as touch part, it is the mouth that
                // must arrive.
                _disToDes=_touchPart._PosMap.DisTo(_des);
                // Within 80 counts as arrival: the next waypoint is taken or, at the end, the path
                // ends.
                if(_disToDes<=80)
                {
                    if(_currentWP!=_way._end)
                    {
                        _currentWP=_currentWP._next;
                        // Pushes the new waypoint off the first border within 150 of it. On the
                        // side _normalDV points to, it moves 150 - dis, so a waypoint 60 away
                        // moves 90 along the normal. On the other side it moves 150 + dis, so 60
                        // away moves 210 and crosses the line. With a unit normal, both end 150
                        // out on the normal side. The waypoint object itself is changed.
                        foreach(Line line in Border._list)
                        {
                            if(_currentWP.IsOnLine(line,150))
                            {
                                float dis=_currentWP.DisTo(line);
                                if(dis<150)
                                {
                                    Vctr2 d;
                                    if((_currentWP-line._pos)*line._normalDV>0)
                                    {
                                        d = (line._normalDV) * (150 - dis);
                                    }
                                    else
                                    {
                                        d = (line._normalDV) * (150 + dis);
                                    }
                                    _currentWP.X += d.X;
                                    _currentWP.Y += d.Y;
                                    break;
                                }
                            }
                        }
                        _des = _currentWP;
                    }
                    else
                    {
                        _currentWP = null;
                        _way = null;
                        // Reaching the end of the path while a target exists means the path ran
                        // out without seeing it, so the target counts as lost.
                        if(_target!=null)
                        {
                            _isLoseTarget=true;
                        }
                    }
                }
                // With the target visible, the path is dropped and the direct chase below takes
                // over.
                if (_target != null && CrossBorder(_posMap, _target._PosMap) == null)
                {
                    _way = null;
                    _currentWP = null;
                }
            }
            // When Dodge returns true, it has already set _rttn and called Swing.
            if(_currentNearLine!=null && Dodge())
            {
                
                return;
            }

            // Direct chase: while the target is visible, _des is the target, and its position is
            // sampled every _memoItv updates into a trail of at most four points.
            if(_way==null && _target!=null)
            {
                if(CrossBorder(_touchPart._PosMap,_target._PosMap)==null)
                {
                    _isLoseTarget=false;
                    _loseTargetTime=0;
                    _des=_target._PosMap;
                    _disToDes=_touchPart._PosMap.DisTo(_des);
                    _memoCounter++;
                    if(_memoCounter>=_memoItv)
                    {
                        _memoCounter=0;
                        _followMemoWay.AddEnd(_target._PosMap.X,_target._PosMap.Y);
                        if(_followMemoWay.Len>4)
                        {
                            _followMemoWay.RemoveStart();
                        }
                    }

                }
                else
                {
                    // Out of sight, the flyer follows the trail. The assignment shares the object,
                    // so waypoints that GoTo inserts or moves change _followMemoWay too. An empty
                    // trail leaves _currentWP null.
                    _isLoseTarget=true;
                    _way=_followMemoWay;
                    _currentWP=_way._start;
                }
            }
            // On a line, StopAct runs, then Swing unless the target is also on a line; the
            // steering below still runs.
            if (_isOnLine)
            {
                _isAct = false;
                StopAct();
                if (_target==null ||!_target._isOnLine)
                {
                    
                    Swing();
                }
            }
            Vctr2 vTToD;
            vTToD = _des - _touchPart._PosMap;
            _vToDesC = _des - _posMap;

            _angleToDes = _vToDesC.ToAngle();
            float spda = _spd.ToAngle();
            float span;
            // When the touch part's Y exceeds the destination's, rotation starts from the angle of
            // (0, -1) plus vTToD.Direction(). It is then shifted 1.55 toward the destination's
            // side, or only 0.75 when span is 0.8. Span applies when Y differs by more than 20,
            // horizontal speed does not oppose the horizontal offset, and Angle.Included puts the
            // speed heading nearer _halfPi than the destination heading.
            if (_touchPart._PosMap.Y > _des.Y)
            {
                _rttn = (new Vctr2(0, -1) + vTToD.Direction()).ToAngle();
                span = 0;
                if(_touchPart._PosMap.Y>_des.Y+20 && _spd.X*vTToD.X>=0 && Angle.Included(spda,Nature._halfPi)<Angle.Included(_angleToDes,Nature._halfPi))
                {
                    span=0.8f;
                }
                if (_des.X > _PosMap.X)
                {
                    _rttn += 1.55f -span;
                    
                }
                else
                {
                    _rttn -= 1.55f-span;
                }
                Swing();
                return;
            }
            if(!_isSlowDown && _Spd.Y>15)
            {
                _isSlowDown=true;
            }
            // While latched, rotation levels to 0 when facing right or to Nature._pi otherwise,
            // with a swing on each update, until vertical speed drops below 10.
            if(_isSlowDown)
            {
                if(_Spd.Y<10)
                {
                    _isSlowDown=false;
                }
                if(_isFaceRight)
                {
                    _rttn=0;
                }
                else
                {
                    _rttn=Nature._pi;
                }
                    
                Swing();
                return;
            }
            // More than 80 apart horizontally, rotation is fixed at 1.35 toward higher X or 1.79
            // toward lower X. It swings only when _spd.Y is not negative and the speed heading is
            // nearer _halfPi than the destination heading. Within 80, the flyer faces _des
            // directly and this part adds no Swing.
            if (Math.Abs(_des.X - _touchPart._PosMap.X) > 80)
            {
                if (_des.X > _touchPart._PosMap.X)
                {
                    _rttn = 1.35f;
                }
                else
                {
                    _rttn = 1.79f;
                }
                if(_spd.Y>=0 &&  Angle.Included(spda,Nature._halfPi)<Angle.Included(_angleToDes,Nature._halfPi))
                    Swing();
            }
            else
            {
                
                _rttn = _angleToDes ;
            }
        }
        /// <summary>
        /// Draws a dotted line to _des: one sprite every 30 units, starting at the flyer's screen
        /// position. A distance of 95 gives 3 sprites about 31.7 apart. Under 30 nothing is drawn,
        /// which also keeps the division by counter off zero.
        /// </summary>
        protected void DrawDesLine(SpriteBatch sb)
        {
            _vToDesC = _des - _posMap;
            
            int counter=(int)(_vToDesC.Mgntd()/30);
            
            Vctr2 scrnPos=_posScrn;
            if(counter==0)
                return;
            
            Vctr2 v=_vToDesC/counter;
            _angleToDes = _vToDesC.ToAngle();

            for(int i=0;i<counter;i++)
            {
                
                
                desLinePA.Play(sb,scrnPos,new Vctr2(25,25)
                    ,_angleToDes,0.5f,1,SpriteEffects.None,Color.Black);

                scrnPos+=v;
                    
            }
        }
        Animation2D desLinePA=new Animation2D("Sprites/Flyer/Bullet",4,1f);
        /// <summary>
        /// When _currentNearLine's angle lies strictly between -_halfPi and _halfPi, the flyer
        /// faces along the line toward the destination's side, using the angle itself or that plus
        /// Nature._pi. Otherwise, when Angle.Included puts the angle within 0.5 of Nature._pi, it
        /// turns 1.4 off the line. Both cases swing and return true, so GoTo skips its own
        /// steering; any other angle returns false.
        /// </summary>
        protected bool Dodge()
        {
            if (_currentNearLine._angle > -Nature._halfPi &&
                _currentNearLine._angle < Nature._halfPi )
            {
                if (_des.X > _posMap.X)
                {
                   _rttn = _currentNearLine._angle;
                }
                else
                {
                    _rttn = _currentNearLine._angle + Nature._pi;
                }
                Swing();
                return true;
            }
            if (Angle.Included(_currentNearLine._angle, Nature._pi) < 0.5f)
            {
                if (_des.X > _posMap.X)
                {
                    _rttn = _currentNearLine._angle + Nature._pi + 1.4f;
                }
                else
                {
                    _rttn = _currentNearLine._angle -1.4f;
                }
                Swing();
                return true;
            }
            return false;
            
        }
        /// <summary>
        /// Throttled check that fb lies within dis of pos and is visible from the flyer's own
        /// position. Pos may be another point, as hunt passes the leader's position. Calls skipped
        /// by the throttle return false.
        /// </summary>
        protected bool Scan(Fliebject fb, Vctr2 pos, float dis)
        {
            _scanCounter++;
            if (_scanCounter < _scanItv)
                return false;
            _scanCounter = 0;
            if (pos.DisTo(fb._PosMap) < dis && CrossBorder(_posMap, fb._PosMap) == null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Not throttled. Returns the last member of p, in list order, that is within dis of pos
        /// and visible from the flyer, or null.
        /// </summary>
        protected Flyer Scan(Population p, Vctr2 pos, float dis)
        {
            Flyer target=null;
            foreach (Flyer i in p._Members)
            {
                float d = pos.DisTo(i._PosMap);
                if (d < dis && CrossBorder(_posMap, i._PosMap) == null)
                    target = i;
            }
            return target;
        }
        /// <summary>
        /// Throttled; returns true when any of fbs is visible from the flyer, with no distance
        /// limit.
        /// </summary>
        protected bool Scan(List<Fliebject> fbs)
        {
            _scanCounter++;
            if (_scanCounter < _scanItv)
                return false;
            _scanCounter = 0;

            foreach(Fliebject fb in fbs)
            if (CrossBorder(_posMap, fb._PosMap) == null)
                return true;
            return false;
        }
        /// <summary>
        /// Throttled search over every flower's stamens that lie within dis of pos, still have
        /// energy and are visible. A stamen claimed by another population is set aside as
        /// contested, and one within 600 of the leader of the group this population fears is
        /// skipped. The first remaining stamen is claimed: the path clears, the mouth becomes the
        /// touch part, and later exploring starts on a fresh chain from the flyer's own position.
        /// Only the leader, and only if nothing was claimed, goes on to weigh the contested
        /// stamens.
        /// </summary>
        protected void ScanStamen(Vctr2 pos, float dis)
        {
            _scanCounter++;
            if (_scanCounter < _scanItv)
                return ;
            _scanCounter = 0;
            List<Stamen> efs = new List<Stamen>();
            foreach (Flower flr in Flower._list)
                foreach (Stamen stm in flr._stamens)
                {
                    if (stm._PosMap.DisTo(pos) < dis && stm._energy>0 && CrossBorder(_posMap, stm._PosMap) == null)
                        {
                            if(stm._eater!=null && stm._eater!=_belong)
                            {
                                efs.Add(stm);
                                
                                continue;
                            }
                            else if(_belong._currentAfraid!=null && stm._PosMap.DisTo(_belong._currentAfraid._Leader._PosMap)<600)
                            {
                                continue;
                            }
                            _targetStamen = stm;
                            _belong._targetStamen = stm;
                            _targetStamen._eater = _belong;
                            _way = null;
                            _touchPart = _mouth;
                            _isFindAnotherBW = true;
                            _isFindABW = false;
                            _lastWPPos = null;
                            
                            return;
                        }
                }
                if (_belong._Leader != this)
                    return;
                foreach (Stamen ef in efs)
                {
                    // A contest is taken up only against a group no larger than this one, and
                    // never by a group of one. The first such stamen makes its claimant the enemy
                    // and puts every member into seize.
                    if (ef._eater._Members.Count <= _belong._Members.Count
                        && _belong._Members.Count > 1)
                    {
                        _belong._enemy = ef._eater;
                        _belong._targetStamen = ef;
                        _way = null;
                        _isFindAnotherBW = true;
                        _isFindABW = false;
                        // foreach casts each member to NPC, so every member of the group must be
                        // an NPC here and in the other member loops below.
                        foreach(NPC member in _belong._Members)
                        {
                            member._flyMode=Behavior.seize;
                            member._targetStamen=_belong._targetStamen;
                            member._isEat=true;
                        }
                        break;
                    }
                }
                return;


        }
        /// <summary>
        /// Moves with GoTo, then shoots when the target flyer is within 300 on both axes, a square
        /// rather than a circle. The aim reuses _angleToDes, the direction to _des from GoTo's last
        /// full pass. Needs a non-null _targetFlyer.
        /// </summary>
        protected void Attack()
        {
            
            GoTo();
            if (Math.Abs(_posMap.X - _targetFlyer._PosMap.X) < 300f
                && Math.Abs(_posMap.Y - _targetFlyer._PosMap.Y) < 300f)
            {
                _rttn = _angleToDes;
                Shoot();
            }
        }
        /// <summary>
        /// Leaves the current population and starts a new one with this flyer and its colour. It
        /// then resets the hunger count, mode, path and targets. The flyer must be in its member
        /// list; otherwise node ends up null and LinkedList.Remove throws ArgumentNullException.
        /// </summary>
        protected void Disunite()
        {
            LinkedListNode<Flyer> node = _belong._Members.First;
            while (node != null)
            {
                if (node.Value == this)
                    break;
                node = node.Next;
            }
            _belong._Members.Remove(node);
            new Population(this,_renderColor);
            _poorTime = 0;
            FlyModeToForage();
            _way = null;
            CancelAllTarget();
        }
        /// <summary>
        /// Drops every target. A stamen claim is released only if this group holds it, so another
        /// group's claim on the same stamen stays.
        /// </summary>
        protected void CancelAllTarget()
        {
            _targetFlyer = null;
            if (_targetStamen != null)
            {
                if (_targetStamen._eater == _belong)
                {
                    _targetStamen._eater = null;
                }
                _targetStamen = null;
            }
            _target = null;
            _isEat = false;
        }
        protected void SetEnemy(Population p)
        {
            _belong._enemy = p;
        }
        /// <summary>
        /// After the base damage handling, records the shooter's population as the one this group
        /// is hostile to. A new shooter group resets the interest delay, and every hit adds 3.
        /// Outside normal mode, hits from Flyf._up cause no group reaction. A group whose leader is
        /// not human-controlled, that has no enemy and is not already afraid of the shooter's
        /// group, then rolls whether to fight or flee.
        /// </summary>
        public override void GetHurt(Bullet b)
        {
            base.GetHurt(b);
            if (!Flyf._isNormalMode)
            {
                if (b._From == Flyf._up)
                    return;
            }
            if (_belong._beHostileTo!=b._From._belong)
            {
                _belong._beHostileTo = b._From._belong;
                _belong._interestDelayTime = 0;
            }
            _belong._interestDelayTime += 3;

            

            if (!_belong._Leader._isHumanControl && _belong._enemy == null && _belong._currentAfraid!=b._From._belong)
            {
                // rate is the percent chance of fighting back, since rd.Next(100) yields 0 to 99.
                // With at least 10000 energy and more than the shooter group's: equal size gives
                // 55, more than double 95, otherwise larger 75, smaller 0. Example: 6 members
                // against 2 gives 6 > 4, so 95. Any other energy case gives 10.
                int rate = 0;
                if (_belong._totalEnergy >= 10000 && _belong._totalEnergy > b._From._belong._totalEnergy)
                {
                    if (_belong._Members.Count == b._From._belong._Members.Count)
                    {
                        rate = 55;
                    }
                    else if (_belong._Members.Count > b._From._belong._Members.Count * 2)
                    {
                        rate = 95;
                    }
                    else if (_belong._Members.Count > b._From._belong._Members.Count)
                    {
                        rate = 75;
                    }
                }
                else
                {
                    rate = 10;
                }

                if (rd.Next(100) < rate)
                {
                    _belong._enemy = b._From._belong;
                    return;
                }

                // A failed roll makes the group afraid of the shooter's group, with
                // _currentAfraidTime set to 480.
                _belong._currentAfraidTime =480; 
                _belong._currentAfraid = b._From._belong;

            }
        }
        /// <summary>
        /// First lets a leader that is not human-controlled call off a losing fight, then runs the
        /// branch for _flyMode. Against both an enemy and a feared group, losing means own size at
        /// most half of theirs (3 against 6 qualifies, 3 against 5 does not) or own total energy
        /// under 30000. Against an enemy the group always stands down. Against a feared group it
        /// stands down only when both target the stamen this group holds, which is then handed
        /// over.
        /// </summary>
        protected void HandleBehavior()
        {
            if (!_isHumanControl && _belong._Leader == this)
            {
                if (_belong._enemy != null)
                {
                    if (_belong._Members.Count * 2 <= _belong._enemy._Members.Count || _belong._totalEnergy < 30000)
                    {
                        if (_belong._targetStamen != null)
                        {
                            // The stamen passes to the enemy only when this group held it and the
                            // enemy wants the same one; the group's own target is dropped either
                            // way.
                            if (_belong._targetStamen._eater == _belong && _belong._enemy._targetStamen == _belong._targetStamen)
                            {
                                _belong._targetStamen._eater = _belong._enemy;
                            }
                            _belong._targetStamen = null;
                        }
                        _belong._enemy = null;
                        CancelAllTarget();
                        foreach (NPC member in _belong._Members)
                        {
                            member.CancelAllTarget();
                            member.FlyModeToForage();
                        }
                        _way = null;
                    }
                }
                else if (_belong._currentAfraid != null)
                {
                    if (_belong._Members.Count * 2 <= _belong._currentAfraid._Members.Count || _belong._totalEnergy < 30000)
                    {
                        if (_belong._targetStamen != null && _belong._targetStamen._eater == _belong
                            && _belong._currentAfraid._targetStamen == _belong._targetStamen)
                        {
                            _belong._targetStamen._eater = _belong._currentAfraid;
                            _belong._targetStamen = null;
                            CancelAllTarget();
                            foreach (NPC member in _belong._Members)
                            {
                                member.CancelAllTarget();
                                member.FlyModeToForage();
                            }
                            _way = null;
                        }
                    }
                }
            }
            switch (_flyMode)
            {
                
                // Near the leader (under 450), a member adopts the group's stamen if it lies
                // within 500 of the leader, falling back to the leader when the stamen is empty.
                // Farther away, the member heads for the leader.
                case Behavior.follow:
                    if (_posMap.DisTo(_belong._Leader._PosMap) < 450f)
                    {
                        
                        if(_belong._targetStamen != null &&
                            _belong._targetStamen._PosMap.DisTo(_belong._Leader._PosMap)<500)
                        {
                            _targetStamen = _belong._targetStamen;
                            _target = _targetStamen;
                            if (_targetStamen._energy <= 0)
                            {
                                _targetStamen = null;
                                _target = _belong._Leader;
                                _touchPart = this;
                                _way = null;
                            }
                
                        }
                        
                    }
                    else
                    {
                        _target = _belong._Leader;
                        _targetStamen = null;
                        
                    }
                    // After 72 updates out of sight, the member is placed at the leader's
                    // position.
                    if(_isLoseTarget)
                    {
                        _loseTargetTime++;
                        if(_loseTargetTime>=8*9)
                        {
                            _loseTargetTime=0;
                            _posMap=_belong._Leader._PosMap;
                            
                        }
                    }
                    // An enemy switches the whole group to defend, and this member does not move
                    // this update.
                    if (_belong._enemy != null)
                    {
                        foreach (Flyer member in _belong._Members)
                        {
                            member._flyMode = Behavior.defend;
                        }
                        
                    }
                    else
                    {
                        GoTo();
                    }
                    break;
                // Requires a target flyer. While it is in sight, the flyer attacks; otherwise it
                // explores clockwise and scans within 500 of the leader, dropping the path once
                // the target shows up again.
                case Behavior.hunt:
                    if(_targetFlyer==null)
                        throw new Exception("attack: no target");
                    if (!_isLoseTarget)
                    {
                        
                        Attack();
                    }
                    else
                    {
                        _target= null;
                        Explore(true);
                        if (Scan(_targetFlyer, _belong._Leader._PosMap, 500))
                        {
                            _target = _targetFlyer;
                            _isLoseTarget = false;
                            _loseTargetTime = 0;
                            _way = null;
                        }
                    }
                    break;
                case Behavior.seize:
                    // A missing or empty stamen ends the contest for the whole group.
                    if (_targetStamen==null ||_targetStamen._energy<=0)
                    {
                        _belong._enemy = null;
                        _targetStamen = null; 
                        _belong._targetStamen = null;
                    }
                    if(_belong._enemy!=null && _belong._enemy._Members.Count==0)
                    {
                        _belong._enemy=null;
                    }
                    // With no enemy left, the flyer goes back to forage or follow, keeping a
                    // stamen it still holds claimed.
                    if (_belong._enemy == null)
                    {
                        _targetFlyer = null;
                        FlyModeToForage();
                        if(_targetStamen!=null)
                        {
                            _targetStamen._eater=_belong;
                            _target=_targetStamen;
                        }
                        else
                        { 
                            CancelAllTarget();
                        }
                        return;
                    }
                    else if (_targetFlyer == null || _targetFlyer._Energy<=0 ||_targetFlyer._belong!=_belong._enemy)
                    {
                        // Reached only with an enemy, and so with a non-null _targetStamen, since
                        // a null stamen clears the enemy and returns above. The new target is an
                        // enemy member within 500 of the stamen.
                        _targetFlyer=null;
                        if (_belong._enemy._Members.Count > 0)
                        {
                            Flyer target = Scan(_belong._enemy,_targetStamen._PosMap,500);
                            if (target != null)
                            {
                                _targetFlyer = target;
                                _target = _targetFlyer;
                            }
                        }
                        
                    }
                    // Fights only while the target stays within 500 of the stamen.
                    if (_targetFlyer != null)
                    {
                        if(_targetFlyer._PosMap.DisTo(_targetStamen._PosMap)<500)
                        {
                            _target=_targetFlyer;
                            Attack();
                            _enemyDisappearTime=0;
                        }
                        else
                        {
                            _targetFlyer=null;
                        }
                    }
                    // With nobody to fight, the flyer heads for the stamen and reasserts the claim
                    // on every second such update.
                    if(_targetFlyer==null)
                    {
                        _enemyDisappearTime++;
                        if(_enemyDisappearTime>=2)
                        {
                            _enemyDisappearTime=0;
                            _targetStamen._eater=_belong;
                        }
                        _target = _targetStamen;
                        GoTo();
                        
                    }
                    break;
                // Drops a target that died or strayed more than 600 from the leader. A leader that
                // is not human-controlled picks the first visible enemy within 600 of itself.
                // Other members, and a human-controlled leader, pick one within 600 of the leader.
                // Without a target, the flyer returns toward the leader.
                case Behavior.attack:
                    if (_belong._enemy == null)
                    {
                        FlyModeToForage();
                        return;
                    }
                    if (_targetFlyer != null)
                    {
                        if (_targetFlyer._Energy <= 0 || _targetFlyer._PosMap.DisTo(_belong._Leader._PosMap) > 600)
                        {
                            _targetFlyer = null;
                            _target = null;
                            _way = null;
                        }
                    }
                    if (_isHumanControl == false && _belong._Leader==this)
                    {

                        if (_targetFlyer == null)
                        {
                            foreach (Flyer member in _belong._enemy._Members)
                            {
                                if (member._PosMap.DisTo(_posMap) < 600
                                    && CrossBorder(_posMap, member._PosMap) == null)
                                {
                                    _targetFlyer = member;
                                    _target = member;
                                    break;
                                }
                            }
                        }
                    }
                    else if (_targetFlyer == null)
                    {
                        foreach (Flyer member in _belong._enemy._Members)
                        {
                            if (member._PosMap.DisTo(_belong._Leader._PosMap) < 600
                                && CrossBorder(_posMap, member._PosMap) == null)
                            {
                                _targetFlyer = member;
                                _target = member;
                                break;
                            }
                        }
                    }
                    

                    if (_targetFlyer != null)
                    {
                        Attack();

                    }
                    if (_targetFlyer == null)
                    {
                        _target = _belong._Leader;
                        GoTo();
                    }

                    break;
                // Guards the group's stamen, fighting enemies within 500 of it. A lost or empty
                // stamen ends the defence at once. After two updates with no one to fight, the
                // enemy is cleared and the group returns to forage for the leader and follow for
                // the rest, all aimed at the group's stamen.
                case Behavior.defend:
                    if (_targetStamen==null || _targetStamen._energy<=0)
                    {
                        _belong._enemy = null;
                        FlyModeToForage();
                        CancelAllTarget();
                        return;
                       
                    }
                    // An emptied enemy group also sends the flyer back to forage or follow, but
                    // the update continues, so the fallback below runs with no enemy.
                    if (_belong._enemy != null && _belong._enemy._Members.Count==0)
                    {
                        _belong._enemy = null;
                        FlyModeToForage();
                        _way=null;
                        _targetFlyer=null;
                        if (_targetStamen != null)
                        {
                            _target = _targetStamen;
                        }
                    }
                    if (_targetFlyer == null || _targetFlyer._PosMap.DisTo(_targetStamen._PosMap)>500 || _targetFlyer._belong!=_belong._enemy)
                    {
                        if (_belong._enemy != null)
                        {
                            Flyer target = Scan(_belong._enemy,_targetStamen._PosMap,500);
                            if (target != null)
                            {
                                _targetFlyer = target;
                                _target = _targetFlyer;
                            }
                        }
                    }
                    if (_targetFlyer != null)
                    {
                        if (_targetFlyer._PosMap.DisTo(_targetStamen._PosMap) < 500)
                        {
                            Attack();
                            if(_targetFlyer._Energy<=0)
                            {
                                _targetFlyer=null;
                            }
                            _enemyDisappearTime=0;
                        }
                        else
                        {
                            _targetFlyer=null;
                        }
                    }
                    if(_targetFlyer==null)
                    {
                        _target = _targetStamen;
                        _targetFlyer = null;
                        GoTo();
                        _enemyDisappearTime++;
                        if (_enemyDisappearTime >= 2)
                        {
                            _enemyDisappearTime = 0;
                            _belong._enemy = null;
                            foreach (Flyer flyr in _belong._Members)
                            {
                                if (flyr == _belong._Leader)
                                {
                                    flyr._flyMode = Behavior.forage;
                                }
                                else
                                {
                                    flyr._flyMode = Behavior.follow;
                                }
                                flyr._targetFlyer = null;
                                flyr._target = _belong._targetStamen;
                            }
                        }
                        // Each update without a fight ends with no path, so the next GoTo starts
                        // again from direct chase of _target.
                        _way = null;
                    }
                    break;
                // With no path, picks the border waypoint farthest from the flyer among those it
                // can see and makes it a one-point path; later updates follow it with GoTo.
                case Behavior.escape:
                    if (_way == null || _way.Len == 0)
                    {
                        float dis = 0;
                        WayPoint wp = null;
                        for (int i = 0; i < Border._ways.Length; i++)
                        {
                            for (int j = 0; j < Border._ways[i].Length; j++)
                            {
                                if (CrossBorder(Border._ways[i][j], _posMap) == null)
                                {
                                    float tempDis = Border._ways[i][j].DisTo(_posMap);
                                    if (tempDis > dis )
                                    {
                                        dis = tempDis;
                                        wp = Border._ways[i][j];
                                    }
                                }
                            }
                        }

                        _way = new Way();
                        _way.AddEnd(wp);

                        _currentWP = _way._start;
                    }
                    else
                    {
                        GoTo();
                    }
                    break;
                case Behavior.forage:
                    if (_targetStamen != null)
                    {
                        // Counts out-of-sight updates; GoTo resets the count while the stamen is
                        // visible.
                        if (_isLoseTarget)
                        {
                            _loseTargetTime++;
                        }
                        // Abandons the stamen when it is empty, claimed by another group, or out
                        // of sight for more than 128 updates.
                        if (_targetStamen._energy <= 0 || (_targetStamen._eater!=null && _targetStamen._eater!=_belong ) || _loseTargetTime>128)
                        {
                            _loseTargetTime = 0;
                            _targetStamen = null;
                            _isEat = false;
                            _belong._targetStamen = null;
                            _touchPart = this;
                            _way = null;
                        }
                        _target = _targetStamen;
                        if (_target != null)
                        {

                            _touchPart = _mouth;
                            GoTo();
                            // GoTo clears _target after 49 blocked calls; the stamen is then
                            // dropped for the group too.
                            if (_target == null)
                            {
                                _belong._targetStamen = null;
                                _targetStamen = null;
                            }
                        }
                        // Holding a claimed stamen while an enemy exists switches the whole group
                        // to defend.
                        if (_targetStamen != null && _belong._enemy != null && _targetStamen._eater==_belong)
                        {
                            foreach (NPC member in _belong._Members)
                            {
                                member._flyMode = Behavior.defend;

                            }
                        }
                    }
                    else
                    {
                        if (_belong._enemy != null)
                        {
                            foreach (NPC member in _belong._Members)
                            {
                                member._flyMode = Behavior.attack;
                            }
                        }
                        else
                        {
                            // A leader whose group is more than twice the size of the group it is
                            // hostile to, for example 5 against 2, picks a fight if a hostile
                            // member is visible within 500. The break then skips exploring for
                            // this update.
                            if (_belong._Leader == this &&
                                _belong._beHostileTo!=null &&
                                _belong._Members.Count > _belong._beHostileTo._Members.Count * 2f)
                            {
                                Flyer target = Scan(_belong._beHostileTo, _posMap, 500);
                                if (target != null)
                                {
                                    _belong._enemy = _belong._beHostileTo;
                                    foreach (NPC member in _belong._Members)
                                    {
                                        member._flyMode = Behavior.attack;
                                    }
                                    break;
                                }
                            }
                            // Otherwise the flyer explores with the body as touch part and looks
                            // for stamens within 1000.
                            _touchPart = this;
                            Explore(_exploreClockwise);
                            ScanStamen(_posMap, 1000);
                        }
                    }
                    break;
            }

        }
        /// <summary>
        /// The leader forages, and every other member follows.
        /// </summary>
        public void FlyModeToForage()
        {
            if (_belong._Leader == this)
            {
                _flyMode = Behavior.forage;
            }
            else
            {
                _flyMode = Behavior.follow;
            }
            
        }

        #endregion
        #region 更新
        /// <summary>
        /// _isShoot is cleared on every update, so only a Shoot during this update's behaviour
        /// leaves it set. The behaviour runs before base.Update, so the values it sets are in place
        /// when the base update runs.
        /// </summary>
        public override void Update()
        {
            _isShoot = false;
            // Forage and follow are both set again by whether this flyer leads its group.
            if (_flyMode == Behavior.forage||_flyMode==Behavior.follow)
            {
                if (_belong._Leader != this)
                {
                    _flyMode = Behavior.follow;
                }
                else
                {
                    _flyMode = Behavior.forage;
                }
            }
            HandleBehavior();

            
            base.Update();
        }
        #endregion
        #region 显示

        public static void DrawAllUI(SpriteBatch sb)
        {
            
        }

        public override void Draw(SpriteBatch sb)
        {

            base.Draw(sb);
        }
        #endregion
        #endregion
        }
    }
