/*
 * Registers each flower in a shared static list, grows it in stages on every Update, then strips
 * its parts off until it is flagged for removal. A new flower starts at scale zero. Grow raises
 * the plant's own scale, then each attachment one at a time in list order, then all stamens
 * together, then all their petals together. Finally it fills the stamens' energy and marks the
 * flower grown. Dying runs on every Update: detached parts go to _dyingList, and UpdateAll drops
 * flagged flowers from _list.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Flie
{
    public class Flower:Plant
    {
        /// <summary>
        /// Registry of living flowers. Each constructor appends the new flower here, and UpdateAll
        /// removes it once Dying has set _isDel.
        /// </summary>
        public static List<Flower> _list = new List<Flower>();
        protected float _growAngle;
        public Flower(float x, float y, PlantModel model, bool isBack) : base(x, y, model, isBack)
        {
            // Starts at zero so that Grow scales the plant up from nothing. At 0.02 per Update, a
            // _maxScale of 1 takes about 50 updates.
            _scale = 0;
            _list.Add(this);
        }
        public Flower(float x, float y, PlantModel model, bool isBack, float rotation) : base(x, y, model, isBack)
        {
            _scale = 0;
            _list.Add(this);
        }
        /// <summary>
        /// Acts only on every _dropItv-th call. It first detaches stamens that have no petals left.
        /// Once no stamens remain, it drops one attachment per tick, taking the last in the list.
        /// When no attachments remain, the flower is flagged for UpdateAll to remove.
        /// </summary>
        public void Dying()
        {
            _dropCounter++;
            if (_dropCounter >= _dropItv)
            {
                _dropCounter = 0;
                for (int i = 0; i < _stamens.Count; i++)
                {
                    if (_stamens[i]._petals.Count == 0)
                    {
                        _stamens[i]._base = null;
                        _stamens[i]._isFixed = false;
                        _dyingList.AddLast(_stamens[i]);
                        _stamens.RemoveAt(i);
                    }
                }
                if (_stamens.Count == 0)
                {
                    if (_plantAttachments.Count == 0)
                    {
                        return;
                    }
                    _plantAttachments[_plantAttachments.Count - 1]._base = null;
                    _plantAttachments[_plantAttachments.Count - 1]._isFixed = false;
                    _dyingList.AddLast(_plantAttachments[_plantAttachments.Count - 1]);
                    _plantAttachments.RemoveAt(_plantAttachments.Count - 1);
                }
                if (_plantAttachments.Count == 0)
                {
                    _isDel = true;
                }
            }
        }
        /// <summary>
        /// Each stage starts only when the one before it is full. _growIndex stays -1 until the
        /// plant's own scale reaches _maxScale, where the scale is snapped to the cap. Attachments
        /// then grow by _growSpd one index at a time.
        /// </summary>
        public void Grow()
        {
            if (_scale < _maxScale)
            {
                _scale+=0.02f;
            }
            else if (_growIndex == -1)
            {
                _scale = _maxScale;
                _growIndex = 0;
            }
            if (_growIndex >= 0)
            {
                if (_plantAttachments[_growIndex]._scale < _plantAttachments[_growIndex]._MaxScale)
                {
                    _plantAttachments[_growIndex]._scale += _growSpd;
                }
                else
                {
                    if (_growIndex < _plantAttachments.Count - 1)
                    {
                        _growIndex++;
                    }
                    else
                    {
                        // _stamens[0] stands in for every stamen because they all grow together.
                        // This step needs at least one stamen, and the petal check below also
                        // needs that stamen's first petal.
                        if (_stamens[0]._scale < _stamens[0]._MaxScale)
                        {
                            for(int i = 0; i < _stamens.Count; i++)
                            {
                                _stamens[i]._scale += _growSpd;
                            }
                        }
                        else
                        {
                            if (_stamens[0]._petals[0]._scale < _stamens[0]._petals[0]._MaxScale)
                            {
                                for (int i = 0; i < _stamens.Count; i++)
                                {
                                    foreach (PlantAttachment p in _stamens[i]._petals)
                                    {
                                        p._scale += _growSpd;
                                    }
                                }
                            }
                            else
                            {
                                // Growth is finished here. Stamens are filled to full energy, and
                                // _isGrown stops Update from calling Grow again.
                                foreach (Stamen s in _stamens)
                                {
                                    s._energy = s._MaxEnergy;
                                }
                                _isGrown = true;
                            }
                        }
                    }
                }
            }
        }


        public override void Update()
        {
            if (!_isGrown)
            {
                Grow();
            }
            // Dying is called on every Update, whether or not the flower is still growing.
            Dying();
            base.Update();
        }
        public static void UpdateAll()
        {
            // Every flower marked in a frame goes to the dying list once and is removed.
            int del = -1;
            for (int i = 0; i < _list.Count; i++)
            {
                _list[i].Update();
                if (_list[i]._isDel)
                {
                    _dyingList.AddLast(_list[i]);
                    del = i;
                }
            }
            // del only records that some flower was flagged, so the RemoveAll pass runs only on
            // frames that have a removal.
            if (del >= 0)
            {
                _list.RemoveAll(f => f._isDel);
            }
        }
        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);
        }
        public static void DrawAll(SpriteBatch sb)
        {
            foreach (Flower f in _list)
            {
                f.Draw(sb);
            }
        }
    }
}
