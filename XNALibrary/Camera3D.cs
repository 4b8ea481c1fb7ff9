using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNALibrary
{
    /// <summary>
    /// A perspective camera looking from an eye position at a target, with Vector3.Up as up.
    /// PanTo slides eye and target together to a new eye position.
    /// </summary>
    public class Camera3D
    {
        public Matrix Projection { get; private set; }
        public Matrix View { get; private set; }

        private Viewport viewport;
        private Vector3 position;
        private Vector3 target;

        #region Pan Variables
        private Vector3 panStart;
        private Vector3 panEnd;
        private TimeSpan panTime;
        private TimeSpan panTimePassed;
        private bool panning;
        #endregion

        public Camera3D(Viewport viewport, Vector3 position, Vector3 target)
        {
            this.viewport = viewport;
            this.position = position;
            this.target = target;
        }

        /// <summary>
        /// Builds the projection (45° field of view, the viewport's aspect ratio) and the view.
        /// </summary>
        public void InitializeCamera()
        {
            Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, viewport.AspectRatio, 0.1f, 1000f);
            View = Matrix.CreateLookAt(position, target, Vector3.Up);
        }

        /// <summary>
        /// Moves the eye linearly to position over duration; the target moves by the same amount.
        /// </summary>
        public void PanTo(Vector3 position, TimeSpan duration)
        {
            panStart = this.position;
            panEnd = position;
            panTime = duration;
            panTimePassed = TimeSpan.Zero;
            panning = true;
        }

        public void Update(GameTime gameTime)
        {
            if (panning)
            {
                panTimePassed += gameTime.ElapsedGameTime;
                float amount = panTimePassed >= panTime ? 1f : (float)(panTimePassed.Ticks / (double)panTime.Ticks);
                Vector3 eye = Vector3.Lerp(panStart, panEnd, amount);
                target += eye - position;
                position = eye;
                panning = amount < 1f;
            }

            View = Matrix.CreateLookAt(position, target, Vector3.Up);
        }
    }
}
