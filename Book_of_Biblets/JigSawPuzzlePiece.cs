/*
 * Makes a draggable jigsaw piece whose 100 by 100 hit box stays centred on its position. A caller
 * moves it with FollowCursor, then Update copies that position to the sprite and the box. On
 * UnSelect, a drop within 50 units of the target locks the piece there and disables it for later
 * hits.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using XNALibrary;

namespace Book_of_Biblets
{
    public class JigSawPuzzlePiece
    {
        Vector2 position;
        Vector2 endPosition;
        Sprite texture;
        bool enabled = true;
        /// <summary>
        /// Holds its initial value until LoadContent; before that TestHit can never return true.
        /// </summary>
        Rectangle boundBox;

        public bool Enabled { get { return enabled; } }

        public JigSawPuzzlePiece (string texture, Vector2 pos, Vector2 endPos)
        {
            this.texture = new Sprite(texture);
            this.texture.Scale = new Vector2(0.8f);
            position = pos;
            endPosition = endPos;
        }

        public void LoadContent(ContentManager content)
        {
            texture.LoadContent(content);
            // Centred on the origin until the first Update recentres it on the position.
            boundBox = new Rectangle(-50, -50, 100, 100);
        }

        public void UnSelect()
        {
            Snap();
        }

        public bool TestHit(Vector2 pos)
        {
            if (enabled)
            {
                // Coordinates are cut to integers before the containment test.
                if (boundBox.Contains(new Point((int)pos.X, (int)pos.Y)))
                {
                    return true;
                }
            }
            return false;
        }

        private void Snap()
        {
            // Strictly less than 50: dropped 30 units away it snaps, dropped exactly 50 away it
            // stays.
            if ((position - endPosition).Length() < 50)
            {
                position = endPosition;
                // A snapped piece can no longer be hit, so it can't be dragged again.
                enabled = false;
                GameManager.audio.PlaySound("Magic Wand");
            }
        }

        public void Update(GameTime gameTime)
        {
            texture.Position = position;
            boundBox.Location = new Point
                ((int)position.X - (boundBox.Width / 2), (int)position.Y - (boundBox.Height / 2));
        }

        public void FollowCursor(Vector2 cursor)
        {
            // The sprite and hit box follow only on the next Update.
            position = cursor;
        }

        public void Draw(SpriteBatch batch)
        {
            texture.Draw(batch);
        }

        public void Draw(PrimitiveBatch batch)
        {
            // Outlines the hit box, for seeing where TestHit responds.
            Rectangle2D.Draw(batch, boundBox, Color.Orange);
        }
    }
}
