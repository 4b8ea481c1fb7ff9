using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNALibrary
{
    /// <summary>
    /// Base of the 3D backdrops a screen owns. Screens only call LoadContent, Update and Draw, so
    /// LoadContent runs Initialize the first time if nobody has.
    /// </summary>
    public class Scene3D
    {
        private bool initialized;

        public virtual void Initialize()
        {
            initialized = true;
        }

        public virtual void LoadContent()
        {
            if (!initialized)
                Initialize();
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
