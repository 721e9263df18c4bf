/*
 * A flower model whose implicit constructor runs PlantModel's parameterless one, registering it in
 * the shared plant list.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie {
    /// <summary>
    /// 花
    /// </summary>
    public class FlowerModel : PlantModel
    {
        public FlowerModel() { }
    }
}
