using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace XNALibrary
{
    /// <summary>
    /// Raised by Camera2D when a zoom animation ends, with the zoom it reached.
    /// </summary>
    public delegate void cam2DZoomCompleted(object sender, float zoom);

    public class Camera2D
    {
        public enum ZoomStates
        {
            zoomingPoint,
            zoomingRect,
            zoomingOnly,
            normal
        }
        public ZoomStates currState = ZoomStates.normal;

        /// <summary>
        /// Raised once per animation, with the camera and its final zoom, when the elapsed time
        /// reaches zoomTime.
        /// </summary>
        public event cam2DZoomCompleted zoomCompleted;

        public Matrix view;
        public Matrix projection;
        public Vector2 position;
        public float zoom = 0f;
        public float rotation = 0f;

        #region Zoom Variables
        TimeSpan zoomTime = TimeSpan.FromSeconds(0);
        TimeSpan zoomTimePassed = TimeSpan.FromSeconds(0);

        /// <summary>
        /// Holds zoomStart / zoomEnd for the reciprocal interpolation in CalculateZoom.
        /// </summary>
        float zoomInverse = 0f;

        // Values for Zooming to position.
        Vector2 positionEnd = Vector2.Zero;

        // Values for Zooming in general.
        float zoomStart = 0f;
        float zoomEnd = 0f;

        // Values for Zooming to position.
        Vector2 positionStart = Vector2.Zero;
        #endregion


        #region Properties
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public float Zoom
        {
            get { return zoom; }
            set { zoom = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Matrix Transform
        {
            get
            {
                return Matrix.CreateTranslation(-position.X, -position.Y, 0) *
                    Matrix.CreateScale(zoom) *
                    Matrix.CreateRotationZ(rotation) *
                    Matrix.CreateTranslation(GameManager.screens.screenCenter.X, GameManager.screens.screenCenter.Y, 0);
            }
        }

        public Matrix View
        {
            get { return view; }
        }

        public Matrix Projection
        {
            get { return projection; }
        }

        public Matrix FarseerProjection
        {
            get
            {
                // The negative height flips the Y axis so physics Y-up lines up with screen
                // Y-down.
                return Matrix.CreateOrthographic(FarseerPhysics.ConvertUnits.ToSimUnits(GameManager.graphics.PreferredBackBufferWidth),
                    FarseerPhysics.ConvertUnits.ToSimUnits(-GameManager.graphics.PreferredBackBufferHeight), 0f, 1000000f);
            }
        }

        public Matrix FarseerView
        {
            get
            {
                // Reading this property overwrites the stored view with a translation-only matrix
                // in simulation units, which View then returns until the next UpdateCamera.
                return view = Matrix.CreateTranslation(FarseerPhysics.ConvertUnits.ToSimUnits(-position.X), FarseerPhysics.ConvertUnits.ToSimUnits(-position.Y), 0);
            }
        }

        #endregion

        public Camera2D(Vector2 position, float zoom, float rotation)
        {
            this.position = position;
            this.zoom = zoom;
            this.rotation = rotation;
        }


        /// <summary>
        /// Yes, we need it in every screen that has a Camera2D, because if it was
        /// done in every screen, then the transform would mess up a bit.
        /// Just remember to call this after on the screen that's transforming all the other screens.
        /// </summary>
        public void UpdateCamera(GameTime gameTime)
        {
            // Zoom and position are advanced before the matrices are built, so the view in this
            // frame already shows the new values.
            CalculateZoom(gameTime);

            // The projection is rebuilt from the back-buffer size every update, so size changes
            // take effect on the next call.
            projection = Matrix.CreateOrthographic(GameManager.graphics.PreferredBackBufferWidth, GameManager.graphics.PreferredBackBufferHeight, -1000, 1000);
            // Order is translate to camera position, scale, rotate, then move to the screen
            // centre, so zoom and rotation pivot on the camera position and that point is drawn at
            // the screen centre. Transform builds the same matrix but does not store it.
            view = Matrix.CreateTranslation(-position.X, -position.Y, 0) *
                                Matrix.CreateScale(zoom) *
                                Matrix.CreateRotationZ(rotation) *
                                Matrix.CreateTranslation(GameManager.screens.screenCenter.X, GameManager.screens.screenCenter.Y, 0);
        }

        private void CalculateZoom(GameTime gameTime)
        {

            if (currState == ZoomStates.zoomingPoint)
            {
                zoomTimePassed += gameTime.ElapsedGameTime;
                // Zoom is zoomStart / Lerp(1, zoomStart/zoomEnd, t), so it equals zoomStart at t=0
                // and zoomEnd at t=1. Lerping the reciprocal instead of the zoom itself makes each
                // step change apparent size by a steadier ratio. Example: zoom 1 to 4 gives zoomRatio
                // from 1 to 0.25; at half time it is 0.625 and zoom is 1.6.
                float zoomRatio = MathHelper.Lerp(1, zoomInverse, (float)zoomTimePassed.TotalSeconds / (float)zoomTime.TotalSeconds);
                zoom = zoomStart / zoomRatio;

                position = new Vector2(MathHelper.Lerp(positionStart.X, positionEnd.X, (float)zoomTimePassed.TotalSeconds / (float)zoomTime.TotalSeconds),
                    MathHelper.Lerp(positionStart.Y, positionEnd.Y, (float)zoomTimePassed.TotalSeconds / (float)zoomTime.TotalSeconds));

                // The last frame can overshoot zoomTime, so t exceeds 1 and zoom and position are
                // set slightly past their targets; the completion event then reports that overshot
                // zoom.
                if (zoomTimePassed >= zoomTime)
                {
                    // Resetting here is required because the ZoomInto methods never clear
                    // zoomTimePassed, so a new zoom starts from whatever value this leaves.
                    zoomTimePassed = TimeSpan.Zero;

                    currState = ZoomStates.normal;

                    if (zoomCompleted != null)
                        zoomCompleted(this, zoom);
                }
            }

            if (currState == ZoomStates.zoomingRect)
            {
                zoomTimePassed += gameTime.ElapsedGameTime;
                float zoomRatio = MathHelper.Lerp(1, zoomInverse, (float)zoomTimePassed.TotalSeconds / (float)zoomTime.TotalSeconds);
                zoom = zoomStart / zoomRatio;

                position = new Vector2(MathHelper.Lerp(positionStart.X, positionEnd.X, (float)zoomTimePassed.TotalSeconds / (float)zoomTime.TotalSeconds),
                    MathHelper.Lerp(positionStart.Y, positionEnd.Y, (float)zoomTimePassed.TotalSeconds / (float)zoomTime.TotalSeconds));

                if (zoomTimePassed >= zoomTime)
                {
                    zoomTimePassed = TimeSpan.Zero;

                    currState = ZoomStates.normal;

                    if (zoomCompleted != null)
                        zoomCompleted(this, zoom);
                }
            }

            if (currState == ZoomStates.zoomingOnly)
            {
                zoomTimePassed += gameTime.ElapsedGameTime;

                // This is the function that determines how we lerp between between our zoom
                // levels. It must be like an exponential. I don't
                // really understand how it works, but if you change anything, the zoom
                // breaks.
                // A zero zoomTime makes t infinite or NaN on the first frame, and the values
                // computed from it are then left in place when the state returns to normal.
                float zoomRatio = MathHelper.Lerp(1, zoomInverse, (float)zoomTimePassed.TotalSeconds / (float)zoomTime.TotalSeconds);
                zoom = zoomStart / zoomRatio;

                if (zoomTimePassed >= zoomTime)
                {
                    zoomTimePassed = TimeSpan.Zero;

                    currState = ZoomStates.normal;

                    if (zoomCompleted != null)
                        zoomCompleted(this, zoom);
                }
            }
        }

        /// <summary>
        /// Zooms the camera into a given Rectangle. Zooms so that the Rectangle fits
        /// perfectly onto the screen, though with some lossage for rectangles whose
        /// width and height are not in the same proportion as the default screen width and
        /// default screen height!
        /// </summary>
        /// <param name="zoomRect">The rectangle to zoom into</param>
        /// <param name="zoomTime">How long the zoom takes.</param>
        public void ZoomInto(Rectangle zoomRect, TimeSpan zoomTime)
        {
            //find out the larger of the widths and heights of the rectangle
            //this ensures the whole rect is zoomed to!
            int longerSide = 0;
            // Only the longer side sets the zoom, and it is compared to the screen height or width
            // to match, so a rect whose proportions differ from the screen's is fitted on one axis
            // only.
            if (zoomRect.Width <= zoomRect.Height)
                longerSide = zoomRect.Height;
            else
                longerSide = zoomRect.Width;

            float zoomIn = 0f;
            if (zoomRect.Width <= zoomRect.Height)
                zoomIn = GameManager.screens.screenHeight / longerSide;
            else
                zoomIn = GameManager.screens.screenWidth / longerSide;

            //magic! the default width of the game-window divided by the rect's size is your zoom level!

            this.zoomTime = zoomTime;
            zoomStart = zoom;
            zoomEnd = zoomIn;
            // A current zoom of 0, the field's default, makes zoomInverse 0, and the next update
            // then divides zoomStart by 0.
            zoomInverse = zoom / zoomIn;

            positionStart = this.position;
            // Rectangle.Center is integer, so the target is rounded to whole units.
            positionEnd = new Vector2(zoomRect.Center.X, zoomRect.Center.Y);

            currState = ZoomStates.zoomingRect;
        }

        /// <summary>
        /// Zooms in to CENTER.
        /// </summary>
        /// <param name="zoomLevel"></param>
        /// <param name="zoomTime"></param>
        public void ZoomInto(float zoomLevel, TimeSpan zoomTime)
        {
            this.zoomTime = zoomTime;
            zoomStart = zoom;
            zoomEnd = zoomLevel;
            // The position is not animated here; the camera keeps its current position.
            zoomInverse = zoom / zoomEnd;

            currState = ZoomStates.zoomingOnly;
        }

        /// <summary>
        /// Zooms to a given point, at a given zoom level.
        /// </summary>
        /// <param name="point">the point to zoom into</param>
        /// <param name="zoomLevel">the level of zoomage</param>
        /// <param name="zoomTime">how long to zoom for</param>
        public void ZoomInto(Vector2 point, float zoomLevel, TimeSpan zoomTime)
        {
            this.zoomTime = zoomTime;
            zoomStart = zoom;
            zoomEnd = zoomLevel;
            zoomInverse = zoom / zoomEnd;

            positionStart = this.position;
            positionEnd = point;

            currState = ZoomStates.zoomingPoint;
        }
    }
}
