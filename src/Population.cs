/*
 * Groups flyers into populations held in a static list, and drives per-frame updating and drawing
 * of all of them. UpdateAll updates each population, which counts down its timers, updates its
 * living members, and removes dead members that are not human-controlled, scattering seeds where
 * they fall. A population left with no members is then dropped from the list. The enemy, stamen
 * and _isPlayerTarget fields are shared state that Player and the flyers read and write.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    [Serializable]
    public class Population
    {
        #region members
        /// <summary>
        /// Each constructor appends the new population here. UpdateAll is where empty ones are
        /// removed.
        /// </summary>
        public static LinkedList<Population> _list = new LinkedList<Population>();
        //Attributes
        protected Flyer _leader;//种群首领，为最先出生的飘子
        public Flyer _Leader
        {
            get { return _leader; }
        }
        protected LinkedList<Flyer> _members = new LinkedList<Flyer>();
        public LinkedList<Flyer> _Members
        {
            get { return _members; }
        }
        public Population _enemy;
        public int _totalEnergy;
        protected Color _color;
        public Color _Color
        {
            get { return _color; }
        }
        public Stamen _targetStamen;
        public bool _isPlayerTarget;
        //Logics
        public Population _beHostileTo;
        public Population _currentAfraid;
        public int _currentAfraidTime;
        public int _interestDelayTime;
        public bool _isAttacked;
        public int _beAttackedTime;
        Random rd = new Random();
        #endregion
        #region Constructions
        /// <summary>
        /// Unlike the other constructor, this one does not add the leader to _members itself.
        /// </summary>
        public Population(float x, float y, Color c)//创建一个以NPCType1生物为首领的种群
        {
            _list.AddLast(this);
            _color = c;
            _leader = new NPCType1(x, y, 100, 100, this);
        }
        public Population(Flyer f, Color c)//创建一个以f生物为首领的种群，一般用于玩家种群的创建
        {
            _list.AddLast(this);
            _color = c;
            _members.AddLast(f);
            _leader = f;
            f._belong = this;
        }
        #endregion
        #region update
        public virtual void Update()
        {
            // Each timer drops by one per update, and its state is cleared on the first update
            // that finds it at 0. For example, _beAttackedTime 3 keeps _isAttacked for three
            // updates and clears it on the fourth.
            if (_beAttackedTime > 0)
            {
                _beAttackedTime -- ;
            }
            else
            {
                _beAttackedTime = 0;
                _isAttacked = false;
            }
            if(_currentAfraidTime > 0)
            {
                _currentAfraidTime -- ;
            }
            else
            {
                _currentAfraid = null;
            }
            if (_interestDelayTime > 0)
            {
                _interestDelayTime -- ;
            }
            else
            {
                _beHostileTo = null;
            }
            // An enemy whose members are all gone is forgotten.
            if (_enemy != null && _enemy._Members.Count == 0)
            {
                _enemy = null;
            }
            LinkedListNode<Flyer> current = _members.First;
            while (current != null)
            {
                // While paused, only human-controlled members are updated. Others are skipped and
                // are not removed even at zero energy.
                if (Flyf._isPause && !current.Value._isHumanControl)
                {
                    current = current.Next;
                }
                else if (!current.Value._isHumanControl && current.Value._Energy <= 0)
                {
                    // A dying leader hands leadership to the member after it.
                    if (current.Value == _leader)
                    {
                        if (current.Next != null)
                        {
                            _leader = current.Next.Value;
                        }
                    }
                    // Advances before removing, so the walk continues from the node after the
                    // removed one.
                    LinkedListNode<Flyer> toRemove = current;
                    current = current.Next;
                    //remove the members
                    _members.Remove(toRemove);
                    //Drop seeds
                    for (int i = 0; i < 15 + rd.Next(5); i++)
                    {
                        new Seed(toRemove.Value._PosMap.X, toRemove.Value._PosMap.Y, 25, 25,
                            0.03f + (float)rd.NextDouble() * 0.03f, 0.03f + (float)rd.NextDouble() * 0.03f, rd.Next(Seed._animations.Length));
                        // Each seed gets a speed between -50 and 50 on each axis.
                        Particle._list.Last.Value.SetSpd(-50+(float)rd.NextDouble()*100, -50+(float)rd.NextDouble()*100);
                    }
                }
                else
                {
                    current.Value.Update();
                    current = current.Next;
                }
            }
        }
        public static void UpdateAll()
        {
            LinkedListNode<Population> current = _list.First;
            while (current != null)
            {
                current.Value.Update();
                if (current.Value._Members.Count == 0)
                {
                    // Uses the same advance-then-remove order as the member loop, so removing the
                    // current node does not stop the walk.
                    LinkedListNode<Population> toRemove = current;
                    current = current.Next;
                    _list.Remove(toRemove);
                }
                else
                {
                    current = current.Next;
                }
            }
        }
        #endregion
        #region display
        public static void UpdateAllUI()
        {
            for (LinkedListNode<Population> currentP = _list.First; currentP != null; currentP = currentP.Next)
            {
                for (LinkedListNode<Flyer> currentF = currentP.Value._Members.First; currentF != null; currentF = currentF.Next)
                {
                    currentF.Value.UpdateUI();
                }
            }
        }
        public static void DrawAllUI(SpriteBatch sb)
        {
            for (LinkedListNode<Population> currentP = _list.First; currentP != null; currentP = currentP.Next)
            {
                for (LinkedListNode<Flyer> currentF = currentP.Value._Members.First; currentF != null; currentF = currentF.Next)
                {
                    // Human-controlled flyers are left out of this loop; their DrawUI is not
                    // called here.
                    if (!currentF.Value._isHumanControl)
                    {
                        currentF.Value.DrawUI(sb);
                    }
                }
            }
        }
        public static void DrawAll(SpriteBatch sb)
        {
            foreach (Population p in _list)
            {
                for (LinkedListNode<Flyer> currentF = p._Members.First; currentF != null; currentF = currentF.Next)
                {
                    currentF.Value.Draw(sb);
                }
            }
        }
        #endregion
    }
}
