/*
 * Keeps named models and named animations and draws the current model skinned by the current
 * animation's bone transforms. Adding a model or animation, or calling Play, Rewind or SwapModel,
 * changes which one is current, and Update advances only the current animation by the elapsed game
 * time. Drawing places the model with Position and Scale and does nothing until an animation has
 * been added.
 */
namespace XNALibrary
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    public class XNAModel
    {
        public Vector3 Position { get { return position; } set { position = value; } }
        public Vector3 Scale { get { return scale; } set { scale = value; } }

        private Model currModel;

        private ModelAnimation currAnim;
        public ModelAnimation CurrentAnimation { get { return currAnim; } }

        private Vector3 position = Vector3.Zero;
        private Vector3 scale = Vector3.One;

        /// <summary>
        /// Names must be unique, since Dictionary.Add throws on a repeated name; SwapModel, Play
        /// and Rewind throw on an unknown one.
        /// </summary>
        private Dictionary<string, Model> models = new Dictionary<string, Model>();
        private Dictionary<string, ModelAnimation> animations = new Dictionary<string, ModelAnimation>();

        public XNAModel()
        {
        }

        public void AddModel(string modelName, ContentManager content)
        {
            AddModel(modelName, modelName, content);
        }


        /// <summary>
        /// The newest model added becomes the one drawn, replacing whatever SwapModel chose
        /// earlier.
        /// </summary>
        public void AddModel(string modelName, string fileName, ContentManager content)
        {
            Model model = content.Load<Model>(fileName);
            models.Add(modelName, model);

            currModel = model;
        }

        public void AddModelAnimation(string animName, ContentManager content)
        {
            AddModelAnimation(animName, animName, content, 1);
        }

        public void AddModelAnimation(string animName, ContentManager content, float speed)
        {
            AddModelAnimation(animName, animName, content, speed);
        }

        /// <summary>
        /// The loaded model's Tag must hold a ModelAnimation, or the cast yields null and
        /// Initialize throws. Only the animation is kept, initialized at time 0 with the given
        /// speed and made current.
        /// </summary>
        public void AddModelAnimation(string animName, string fileName, ContentManager content, float speed)
        {
            Model model = content.Load<Model>(fileName);
            ModelAnimation animation = model.Tag as ModelAnimation;
            animation.Initialize(0.0f);
            animation.Speed = speed;
            animations.Add(animName, animation);

            currAnim = animation;
        }

        public void SwapModel(string modelName) { currModel = models[modelName]; }

        /// <summary>
        /// The current animation is switched before it starts, so the next Update and Draw use it.
        /// </summary>
        public void Play(string animName) { currAnim = animations[animName]; animations[animName].Play(); }
        public void Play(string animName, int loopCount, bool loopBack) { currAnim = animations[animName]; animations[animName].Play(loopCount, loopBack); }

        public void Rewind(string animName) { currAnim = animations[animName]; animations[animName].Rewind(); }
        public void Rewind(string animName, int loopCount, bool loopBack) { currAnim = animations[animName]; animations[animName].Rewind(loopCount, loopBack); }


        public void Update(GameTime gameTime)
        {
            // Other animations keep their state until made current again; Matrix.Identity is
            // passed as the second argument on every call.
            if (currAnim != null) currAnim.Update(gameTime.ElapsedGameTime, Matrix.Identity);
        }

        public void Draw(Camera3D cam)
        {
            Draw(cam.Projection, cam.View);
        }

        /// <summary>
        /// Needs both a current animation and a current model. Each mesh effect must be a
        /// SkinnedEffect, since the foreach casts every one.
        /// </summary>
        public void Draw(Matrix projection, Matrix view)
        {
            if (currAnim != null)
            {
                Matrix[] bones = currAnim.skinTransforms;

                // Render the skinned mesh.
                foreach (ModelMesh mesh in currModel.Meshes)
                {
                    foreach (SkinnedEffect effect in mesh.Effects)
                    {
                        effect.SetBoneTransforms(bones);
                        // Full white ambient light is set on every draw, replacing the effect's
                        // own ambient colour.
                        effect.AmbientLightColor = new Vector3(1, 1, 1);
                        effect.Projection = projection;
                        effect.View = view;
                        // Scale is applied before translation, so the model sits at Position
                        // whatever its scale.
                        effect.World = Matrix.CreateScale(scale) * Matrix.CreateTranslation(position);
                    }

                    mesh.Draw();
                }
            }
        }

        /// <summary>
        /// The given effect must define Bones, World, Projection and View parameters, since each is
        /// set by name; the values are identical for every part.
        /// </summary>
        public void Draw(Matrix projection, Matrix view, Effect effect)
        {
            // connect all skinned mesh parts to this effect
            if (currAnim != null)
            {
                Matrix[] bones = currAnim.skinTransforms;

                // Render the skinned mesh.
                foreach (ModelMesh mesh in currModel.Meshes)
                {
                    // The parts' own effects are put back after the draw, so the plain Draw and
                    // GrabTextureForEffect still find their SkinnedEffects.
                    Effect[] own = mesh.MeshParts.Select(p => p.Effect).ToArray();
                    foreach (ModelMeshPart part in mesh.MeshParts)
                    {
                        effect.Parameters["Bones"].SetValue(bones);
                        // With scale (2,2,2) and position (5,0,0), a vertex at (1,0,0) is scaled
                        // to (2,0,0) and then lands at (7,0,0).
                        effect.Parameters["World"].SetValue(Matrix.CreateScale(scale) * Matrix.CreateTranslation(position));
                        effect.Parameters["Projection"].SetValue(projection);
                        effect.Parameters["View"].SetValue(view);
                        part.Effect = effect;
                    }

                    mesh.Draw();
                    for (int i = 0; i < own.Length; i++)
                        mesh.MeshParts[i].Effect = own[i];
                }
            }
        }

        public Texture2D GrabTextureForEffect(ModelMeshPart meshPart)
        {
            // Expects the part's effect to be a SkinnedEffect.
            return (meshPart.Effect as SkinnedEffect).Texture;
        }
    }
}
