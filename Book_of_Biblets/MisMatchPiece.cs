/*
 * Holds one piece: a sprite created with no asset, a colour flag and two integer coordinates.
 * LoadContent must be given an asset name before Draw. Draw places the sprite at the position
 * passed in, not at locX and locY.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using Book_of_Biblets;

namespace Book_of_Biblets
{    
    public class MisMatchPiece
    {
        public Sprite image;
        public bool isRed;
        public int locX;
        public int locY;

        public MisMatchPiece(bool isRed, int locX, int locY)
        {
            image = new Sprite();
            this.isRed = isRed;
            this.locX = locX;
            this.locY = locY;
        }

        public void LoadContent(ContentManager content, string assetName)
        {
            image.LoadContent(content, assetName);
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position, Color color)
        {
            image.Draw(spriteBatch, position, color);
        }                
    }
}
