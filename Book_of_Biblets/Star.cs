using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNALibrary;

namespace Book_of_Biblets
{
    //Star pickup
    public class Star
    {
        public Sprite image;
        public Vector2 position;
        public Polygon2D collisionPoly;
        private int points;
        private int speed; //Speed the star falls down
        private int type; //Which type of star

        /// <summary>
        /// type must be 0, 1 or 2; any other value leaves image null and LoadContent will fail.
        /// </summary>
        public Star(int type, Vector2 pos, int speed)
        {
            this.type = type;

            //Initialize the star based on how many points it has
            switch (type)
            {
                case 0:
                    // The points field is set here but ReturnPoints derives its value from type
                    // again; both tables must be kept in sync.
                    points = 5;
                    image = new Sprite("LetThereBeLight//Game//blue star");
                    break;

                case 1:
                    points = 10;
                    image = new Sprite("LetThereBeLight//Game//red star");
                    break;

                case 2:
                    points = 25;
                    image = new Sprite("LetThereBeLight//Game//gold star");
                    break;
            }

            position = pos;
            this.speed = speed;

            //Collision polygon is a square surrounding the image
            collisionPoly = new Polygon2D(new Vector2(3, 3), new Vector2(43, 40));
        }

        public void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            image.LoadContent(content);
        }

        public int ReturnPoints()
        {
            switch (type)
            {
                case 0:
                    return 5;

                case 1:
                    return 10;

                case 2:
                    return 25;

                // -1 marks an unknown type.
                default:
                    return -1;
            }
        }

        public bool CheckForCollision(Polygon2D poly)
        {
            // collisionPoly is in the image's own pixels, so it is tested where the image is drawn.
            Vector2 corner = position - image.Origin;
            if (Collision.PolygonCollision(poly, new Polygon2D(corner + collisionPoly.min, corner + collisionPoly.max)))
                return true;
            return false;
        }

        //Rotate the image based on the time the game has been running
        public void Rotate(GameTime gameTime)
        {
            // Adds elapsed seconds as radians, so the star turns one radian per second regardless
            // of frame rate.
            image.Rotation += (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        public void Drop(GameTime gameTime)
        {
            //Position based on speed and time, so it's consistent no matter how many times the game loop runs
            position += new Vector2(0, (float)gameTime.ElapsedGameTime.TotalSeconds) * speed;
        }

        public void Draw(SpriteBatch sprBatch, PrimitiveBatch priBatch)
        {
            image.Draw(sprBatch, position, Color.White);
        }
    }
}
