/*
 * Animates and draws a cartoon figure made of separate sprites: a body, an eye, several mouths,
 * two feet, and two arms whose bicep, forearm and hand sprites follow a three-bone skeleton on
 * each side. A constructor picks the body and sleeve art, and LoadContent loads every texture and
 * sets the pivots. Each Update places all parts from position, altitude, scale, rotation and a
 * sine bob, then advances the current activity, talking, blinking, the arm skeletons and their
 * storyboards. Public methods such as Walk, Poke or EatApple mostly set currActivity and its
 * parameters, and ManageActivities steps that state every update. Draw layers the parts by facing
 * direction.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using XNALibrary;

namespace Book_of_Biblets
{
    /// <summary>
    /// Draw uses the positions, scales and rotations that Update last wrote. Update reads the hand
    /// positions that the last Draw stored. The two therefore feed each other one frame apart.
    /// </summary>
    public class Biblet
    {
        public delegate void LeftHandRaisedHandler(Object sender, EventArgs e);
        public event LeftHandRaisedHandler leftHandRaised;

        public delegate void LeftHandLoweredHandler(Object sender, EventArgs e);
        public event LeftHandLoweredHandler leftHandLowered;

        /// <summary>
        /// rightHandRaised is raised from ManageActivities, with this figure as sender and null
        /// event args, on the update where the right arm offset reaches its top.
        /// </summary>
        public delegate void RightHandRaisedHandler(Object sender, EventArgs e);
        public event RightHandRaisedHandler rightHandRaised;

        /// <summary>
        /// rightHandLowered is raised from ManageActivities, with this figure as sender and null
        /// event args, on the update where the right arm offset is back at zero.
        /// </summary>
        public delegate void RightHandLoweredHandler(Object sender, EventArgs e);
        public event RightHandLoweredHandler rightHandLowered;
        
        /// <summary>
        /// ManageActivities tests currActivity against these values block by block in one pass, so
        /// a block that switches state can hand over to a later block in the same call.
        /// risingToFloat becomes floating and the floating block runs at once. A switch to nothing
        /// is first acted on in the next update, because the nothing block comes first.
        /// </summary>
        public enum Activities { nothing, eatingAppleL, eatingAppleR, walking, walkingScale, raisingLHand, raisingRHand, loweringLHand, loweringRHand, sawingR, sawingL,
            build, pokeL, pokeR, stumbleL, stumbleR, circleL, circleR, risingToFloat, floating, eat};
        /// <summary>
        /// It is public and can be set directly, but the methods that start an activity also set
        /// the fields it reads, such as walkTarget, poking or stumbling.
        /// </summary>
        public Activities currActivity = Activities.nothing;
        public enum Expressions { smile, sad, lips, shocked, yell};
        /// <summary>
        /// Chooses which mouth Draw shows while not talking. A stumble forces shocked on every
        /// update and restores the saved value afterwards.
        /// </summary>
        public Expressions currExpression = Expressions.smile;
        /// <summary>
        /// Draw and DrawArms branch on Down and Up to choose the layering, the body art and front
        /// or back hands.
        /// </summary>
        public Direction currDirection = Direction.Down;

        /// <summary>
        /// Builds a figure with one body sprite and no sleeves. bodyUp gets the parameterless
        /// Sprite. Each arm gets a storyboard over its three bones with one time-zero rotation key
        /// per bone: left 0.3, 0, -0.1 and right -0.3, 0, 0.2. These match the rest pose that
        /// ManageActivities writes for nothing.
        /// </summary>
        public Biblet(String body, String eye, Vector2 position)
        {
            this.position = position;

            bodyDown = new Sprite(body);
            bodyUp = new Sprite();
            // Update rewrites this from the rotated mouth offset every frame, so the value only
            // holds before the first Update.
            mouthSmile.Position = this.position + new Vector2(0, -35);

            // Play(0) starts the eye sprite's first animation. ManageBlinking later plays
            // animation 1 and pins frame 3 while sleepy.
            this.eye = new Sprite(eye, 1, 4, 142, 85, 4, 10f);

            this.eye.Position = this.position + new Vector2(0, -150);
            this.eye.Play(0);

            armLeftAnimation = new Bone2DStoryBoard(
               new KeyValuePair<String, Bone2D>("1", armLeft.bones[0]),
               new KeyValuePair<String, Bone2D>("2", armLeft.bones[1]),
               new KeyValuePair<String, Bone2D>("3", armLeft.bones[2]));
            armLeftAnimation.AddRotationKey("1", new Keyframe(TimeSpan.FromSeconds(0),
              0.3f));
            armLeftAnimation.AddRotationKey("2", new Keyframe(TimeSpan.FromSeconds(0),
             0f));
            armLeftAnimation.AddRotationKey("3", new Keyframe(TimeSpan.FromSeconds(0),
              -0.1f));
            armLeftAnimation.Start();

            armRightAnimation = new Bone2DStoryBoard(
               new KeyValuePair<String, Bone2D>("1", armRight.bones[0]),
               new KeyValuePair<String, Bone2D>("2", armRight.bones[1]),
               new KeyValuePair<String, Bone2D>("3", armRight.bones[2]));
            armRightAnimation.AddRotationKey("1", new Keyframe(TimeSpan.FromSeconds(0),
              -0.3f));
            armRightAnimation.AddRotationKey("2", new Keyframe(TimeSpan.FromSeconds(0),
             0f));
            armRightAnimation.AddRotationKey("3", new Keyframe(TimeSpan.FromSeconds(0),
              .2f));
        }
        /// <summary>
        /// Same as the one-body constructor, but one sleeve asset is shared by both sleeve sprites.
        /// Setting sleeved makes Update position, scale and fade the sleeves with the arms, and it
        /// moves the arms in front of the body in Draw.
        /// </summary>
        public Biblet(String body, String sleeve, String eye, Vector2 position)
        {
            this.position = position;

            bodyDown = new Sprite(body);
            bodyUp = new Sprite();
            mouthSmile.Position = this.position + new Vector2(0, -35);

            this.eye = new Sprite(eye, 1, 4, 142, 85, 4, 10f);

            this.eye.Position = this.position + new Vector2(0, -150);
            this.eye.Play(0);

            sleeveLeft = new Sprite(sleeve);
            sleeveRight = new Sprite(sleeve);

            sleeved = true;


            armLeftAnimation = new Bone2DStoryBoard(
               new KeyValuePair<String, Bone2D>("1", armLeft.bones[0]),
               new KeyValuePair<String, Bone2D>("2", armLeft.bones[1]),
               new KeyValuePair<String, Bone2D>("3", armLeft.bones[2]));
            armLeftAnimation.AddRotationKey("1", new Keyframe(TimeSpan.FromSeconds(0),
              0.3f));
            armLeftAnimation.AddRotationKey("2", new Keyframe(TimeSpan.FromSeconds(0),
             0f));
            armLeftAnimation.AddRotationKey("3", new Keyframe(TimeSpan.FromSeconds(0),
              -0.1f));
            armLeftAnimation.Start();

            armRightAnimation = new Bone2DStoryBoard(
               new KeyValuePair<String, Bone2D>("1", armRight.bones[0]),
               new KeyValuePair<String, Bone2D>("2", armRight.bones[1]),
               new KeyValuePair<String, Bone2D>("3", armRight.bones[2]));
            armRightAnimation.AddRotationKey("1", new Keyframe(TimeSpan.FromSeconds(0),
              -0.3f));
            armRightAnimation.AddRotationKey("2", new Keyframe(TimeSpan.FromSeconds(0),
             0f));
            armRightAnimation.AddRotationKey("3", new Keyframe(TimeSpan.FromSeconds(0),
              .2f));
        }
        /// <summary>
        /// Takes separate front and back body art. A null sleeve leaves the figure unsleeved, so
        /// this constructor covers both cases.
        /// </summary>
        public Biblet(String bodyDown, String bodyUp, String sleeve, String eye, Vector2 position)
        {
            this.position = position;

            this.bodyDown = new Sprite(bodyDown);
            this.bodyUp = new Sprite(bodyUp);

            mouthSmile.Position = this.position + new Vector2(0, -35);

            this.eye = new Sprite(eye, 1, 4, 142, 85, 4, 10f);

            this.eye.Position = this.position + new Vector2(0, -150);
            this.eye.Play(0);

            if (sleeve != null)
            {
                sleeveLeft = new Sprite(sleeve);
                sleeveRight = new Sprite(sleeve);
                sleeved = true;
            }


            armLeftAnimation = new Bone2DStoryBoard(
               new KeyValuePair<String, Bone2D>("1", armLeft.bones[0]),
               new KeyValuePair<String, Bone2D>("2", armLeft.bones[1]),
               new KeyValuePair<String, Bone2D>("3", armLeft.bones[2]));
            armLeftAnimation.AddRotationKey("1", new Keyframe(TimeSpan.FromSeconds(0),
              0.3f));
            armLeftAnimation.AddRotationKey("2", new Keyframe(TimeSpan.FromSeconds(0),
             0f));
            armLeftAnimation.AddRotationKey("3", new Keyframe(TimeSpan.FromSeconds(0),
              -0.1f));
            armLeftAnimation.Start();

            armRightAnimation = new Bone2DStoryBoard(
               new KeyValuePair<String, Bone2D>("1", armRight.bones[0]),
               new KeyValuePair<String, Bone2D>("2", armRight.bones[1]),
               new KeyValuePair<String, Bone2D>("3", armRight.bones[2]));
            armRightAnimation.AddRotationKey("1", new Keyframe(TimeSpan.FromSeconds(0),
              -0.3f));
            armRightAnimation.AddRotationKey("2", new Keyframe(TimeSpan.FromSeconds(0),
             0f));
            armRightAnimation.AddRotationKey("3", new Keyframe(TimeSpan.FromSeconds(0),
              .2f));
        }


        /// <summary>
        /// Must run before Draw, with the content manager the textures come from. Right-side limb
        /// sprites get FlipHorizontally before loading, so the same asset names serve both arms.
        /// The backpack is not loaded here; SetBackPack loads its own sprite.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            bodyDown.LoadContent(content);
            shadow.LoadContent(content);

            mouthSmile.LoadContent(content);
            mouthShocked.LoadContent(content);
            mouthSad.LoadContent(content);
            mouthTalk.LoadContent(content);

            eye.LoadContent(content);

            lFoot.LoadContent(content);
            rFoot.LoadContent(content);

            bicepLeft.LoadContent(content);
            // Each Origin is set after its LoadContent call. It keeps whatever X it has by then
            // and replaces only Y, which sets the point the sprite pivots on at its bone.
            bicepLeft.Origin = new Vector2(bicepLeft.Origin.X, 20);
            foreArmLeft.LoadContent(content);
            foreArmLeft.Origin = new Vector2(foreArmLeft.Origin.X, 10);
            bicepRight.Effect = SpriteEffects.FlipHorizontally;
            bicepRight.LoadContent(content);
            bicepRight.Origin = new Vector2(bicepRight.Origin.X, 20);
            foreArmRight.Effect = SpriteEffects.FlipHorizontally;
            foreArmRight.LoadContent(content);
            foreArmRight.Origin = new Vector2(foreArmRight.Origin.X, 10);

            handLeft.LoadContent(content);
            // The left hand pivots at (20, 0) and the flipped right hand at (24, 0); the back-hand
            // sprites use the same pair.
            handLeft.Origin = new Vector2(20, 0);
            handRight.Effect = SpriteEffects.FlipHorizontally;
            handRight.LoadContent(content);
            handRight.Origin = new Vector2(24, 0);

            backHandLeft.LoadContent(content);
            backHandLeft.Origin = new Vector2(20, 0);
            backHandRight.Effect = SpriteEffects.FlipHorizontally;
            backHandRight.LoadContent(content);
            backHandRight.Origin = new Vector2(24, 0);

            palmFront.LoadContent(content);
            palmBack.LoadContent(content);

            idleHand.LoadContent(content);
            appleHand.LoadContent(content);
            holdHand.LoadContent(content);

            // Loads bodyUp only when it has an asset name. The one- and two-sprite constructors
            // build it with the parameterless Sprite constructor.
            if (bodyUp.AssetName != null)
                bodyUp.LoadContent(content);
            if (sleeved)
            {
                sleeveLeft.LoadContent(content);
                // These are the pivots on the shared sleeve image: (25, 40) on the left and (78,
                // 40) on the right. DrawArms also turns the sleeves 0.58 away from the bicep
                // angle.
                sleeveLeft.Origin = new Vector2(25, 40);
                sleeveRight.LoadContent(content);
                sleeveRight.Origin = new Vector2(78, 40);
            }
        }
       
        /// <summary>
        /// Runs once per frame in a fixed order: compute the offsets turned by the figure's lean,
        /// then place and scale every part, copy opacity and rotation, step activities, talking and
        /// blinking, update skeletons and storyboards, and last move held objects. Parts are placed
        /// before ManageActivities runs. A change it makes to position, scale or the limb offsets
        /// therefore reaches the sprites on the next Update.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            //calculate sine
            Vector2 sine =new  Vector2(0, (float)Math.Sin((gameTime.TotalGameTime.TotalSeconds*2)))*Scale;
            //calculate offsets
            Vector2 offsetMouth = (new Vector2(0, -85.0f))*scale;
            // The bob above is sin(2t) times Scale on Y. The body, arms, eye and mouth rise and
            // fall by up to one unit per unit of scale, with a period of about 3.14 seconds.
            // Offsets are written in unscaled pixels and multiplied by scale.
            Vector2 offsetLArm = new Vector2(-50, -27.0f)*scale;
            Vector2 offsetRArm = new Vector2(50, -27.0f)*scale;
            Vector2 offsetLFoot = new Vector2(-25, 267.0f)*scale;
            Vector2 offsetRFoot = new Vector2(25, 267.0f)*scale;
            Vector2 offsetEye = new Vector2(0, -150)*scale;

            // Every offset and the bob are turned by rotation around the figure's position, so the
            // figure leans as one piece. Example: the eye offset (0, -150) at rotation 0.4 (cos
            // 0.921, sin 0.389) becomes about (58.4, -138.2), so the eye moves right and slightly
            // down.
            sine = Vector2.Transform(sine, Matrix.CreateRotationZ(rotation));
            offsetMouth = Vector2.Transform(offsetMouth, Matrix.CreateRotationZ(rotation));
            offsetLArm = Vector2.Transform(offsetLArm, Matrix.CreateRotationZ(rotation));
            offsetRArm = Vector2.Transform(offsetRArm, Matrix.CreateRotationZ(rotation));
            offsetLFoot = Vector2.Transform(offsetLFoot, Matrix.CreateRotationZ(rotation));
            offsetRFoot = Vector2.Transform(offsetRFoot, Matrix.CreateRotationZ(rotation));
            offsetEye = Vector2.Transform(offsetEye, Matrix.CreateRotationZ(rotation));

            //calculate positions
            bodyDown.Position = position + sine + altitude;
            bodyUp.Position = position + sine + altitude;
            // lArmPos and rArmPos are set by the raise, saw, poke, circle and stumble activities.
            // They shift each whole arm skeleton and are scaled like the fixed offsets.
            armLeft.position = position + offsetLArm + sine + altitude + lArmPos*scale;
            armRight.position = position + offsetRArm + sine + altitude + rArmPos*scale;
            // The feet take no bob, so they stay still while the body bobs. lFootPos and rFootPos
            // carry the walking and stumbling foot motion.
            lFoot.Position = position + offsetLFoot + altitude + lFootPos*scale;
            rFoot.Position = position + offsetRFoot + altitude + rFootPos*scale;
            eye.Position = position + offsetEye + altitude + sine;
            // The shadow sits 355 scaled units below position. It ignores bob, altitude and
            // rotation, so it stays on the spot while the figure floats or leans.
            shadow.Position = new Vector2(position.X, position.Y + 355 * scale.Y);
            backpack.Position = position + sine + altitude;
            if (sleeved)
            {
                sleeveLeft.Position = armLeft.position;
                sleeveRight.Position = armRight.position;
            }
            // absolutePosition is the bobbed, lifted body centre; DrawArms draws its body patch
            // there.
            absolutePosition = position + sine + altitude;

            //set sizes
            bodyDown.Scale = scale;
            bodyUp.Scale = scale;
            lFoot.Scale = scale;
            rFoot.Scale = scale;
            armLeft.scale = scale;
            bicepLeft.Scale = armLeft.scale;
            foreArmLeft.Scale = armLeft.scale;
            handLeft.Scale = armLeft.scale;
            backHandLeft.Scale = armLeft.scale;
            armRight.scale = scale;
            bicepRight.Scale = armRight.scale;
            foreArmRight.Scale = armRight.scale;
            handRight.Scale = scale;
            backHandRight.Scale = scale;
            eye.Scale = scale;
            shadow.Scale = scale;
            backpack.Scale = scale;
            if (sleeved)
            {
                // Each sleeve is drawn at 0.777 of its arm's scale.
                sleeveLeft.Scale = armLeft.scale * .777f;
                sleeveRight.Scale = armRight.scale * .777f;
            }

            //mouth setup
            mouthSmile.Position = position + offsetMouth + sine + altitude;
            // Each mouth is drawn at 1.3 times the figure scale, at the rotated offset (0, -85),
            // so switching expressions never moves the mouth.
            mouthSmile.Scale = scale * 1.3f;
            mouthShocked.Position = position + offsetMouth + sine + altitude;
            mouthShocked.Scale = scale * 1.3f;
            mouthSad.Position = position + offsetMouth + sine + altitude;
            mouthSad.Scale = scale * 1.3f;
            mouthTalk.Position = position + offsetMouth + sine + altitude;
            mouthTalk.Scale = scale * 1.3f;



            //set opacity
            lFoot.Opacity = Opacity;
            rFoot.Opacity = Opacity;
            bicepLeft.Opacity = Opacity;
            bicepRight.Opacity = Opacity;
            foreArmLeft.Opacity = Opacity;
            foreArmRight.Opacity = Opacity;
            handLeft.Opacity = Opacity;
            backHandLeft.Opacity = Opacity;
            handRight.Opacity = Opacity;
            backHandRight.Opacity = Opacity;
            eye.Opacity = Opacity;
            bodyDown.Opacity = Opacity;
            bodyUp.Opacity = Opacity;
            mouthLips.Opacity = Opacity;
            mouthSad.Opacity = Opacity;
            mouthShocked.Opacity = Opacity;
            mouthSmile.Opacity = Opacity;
            mouthYell.Opacity = Opacity;
            mouthTalk.Opacity = Opacity;
            shadow.Opacity = opacity;
            backpack.Opacity = opacity;
            if (sleeved)
            {
                sleeveLeft.Opacity = opacity;
                sleeveRight.Opacity = opacity;
            }

            //setting rotation
            lFoot.Rotation = rotation;
            // The body, eye, feet, mouths and backpack turn with the lean. The arm sprites take
            // their rotation from the bones in DrawArms instead.
            rFoot.Rotation = rotation;
            eye.Rotation = rotation;
            bodyDown.Rotation = rotation;
            bodyUp.Rotation = rotation;
            mouthLips.Rotation = rotation;
            mouthSad.Rotation = rotation;
            mouthShocked.Rotation = rotation;
            mouthSmile.Rotation = rotation;
            mouthYell.Rotation = rotation;
            backpack.Rotation = rotation;


            // ManageActivities runs before the skeleton and storyboard updates. Bone rotations it
            // writes, such as the idle rest pose, are therefore set before armLeft.Update and
            // armRight.Update run.
            ManageActivities(gameTime);
            ManageTalking(gameTime);
            ManageBlinking(gameTime);

            armLeft.Update(gameTime);
            armLeftAnimation.Update(gameTime);
            armRight.Update(gameTime);
            armRightAnimation.Update(gameTime);

            // Held objects follow the hands where the last Draw placed them.
            if (objInLeftHand != null)
                objInLeftHand.Update(LeftHandPosition, scale, LeftHandRotation);
            if (objInRightHand != null)
                objInRightHand.Update(RightHandPosition, scale, RightHandRotation);


            eye.Update(gameTime);
           
            
        }

        /// <summary>
        /// Steps the current activity by one update. Most branches move by a fixed amount per call,
        /// so their speed follows how often Update runs; the timings below assume 60 updates per
        /// second. Branches that finish set currActivity back to nothing. Sawing, circling,
        /// floating, eat and build run until another activity replaces them.
        /// </summary>
        public void ManageActivities(GameTime gameTime)
        {
            if(currActivity == Activities.nothing)
            {
                // Swaps all four hand sprites back to idle copies only when neither front hand is
                // idle. After Build both hands are palms and get reset. After HoldHand(true) the
                // right hand is still idle, so the hold hand stays.
                if (handLeft.AssetName != "Misc//idle hand" && handRight.AssetName != "Misc//idle hand")
                {
                    handLeft = Sprite.Copy(idleHand);
                    backHandLeft = Sprite.Copy(idleHand);
                    handRight = Sprite.Copy(idleHand);
                    backHandRight = Sprite.Copy(idleHand);
                }
                
                // The rest pose is written on every idle update, so rotations set through SetBones
                // don't last while currActivity is nothing.
                armLeft.bones[0].rotation = 0.3f;
                armLeft.bones[1].rotation = 0f;
                armLeft.bones[2].rotation = -.1f;
                armRight.bones[0].rotation= -0.3f;
                armRight.bones[1].rotation = 0f;
                armRight.bones[2].rotation = .2f;
            }
            if (currActivity == Activities.eat)
            {

                // eat loops: each storyboard that has reached Ended is reset and started again, so
                // the keys from Eat repeat.
                if (armRightAnimation.currState == StoryBoard.States.Ended)
                {
                    armRightAnimation.Reset();
                    armRightAnimation.Start();
                }
                if (armLeftAnimation.currState == StoryBoard.States.Ended)
                {
                    armLeftAnimation.Reset();
                    armLeftAnimation.Start();
                }
                
            }
            if (currActivity == Activities.build)
            {
                // Restarts with the same buildSpeed that Build started them with, so the forearm
                // swing repeats at the chosen rate.
                if (armRightAnimation.currState == StoryBoard.States.Ended)
                {
                    armRightAnimation.Reset();
                    armRightAnimation.Start(buildSpeed);
                }
                if (armLeftAnimation.currState == StoryBoard.States.Ended)
                {
                    armLeftAnimation.Reset();
                    armLeftAnimation.Start(buildSpeed);
                }
            }
            if (currActivity == Activities.risingToFloat)
            {
                // altitude.Y falls by 0.2 per update, which lifts the figure because screen Y
                // grows downward. With floatHeight 30 it passes -30 after about 150 updates (about
                // 2.5 seconds) and is clamped to -30.
                altitude.Y -= 0.2f;
                if (altitude.Y < -floatHeight)
                {
                    altitude.Y = -floatHeight;
                    currActivity = Activities.floating;
                }
            }
            // Adds 0.1 × sin(t) on each update, so altitude drifts up and down around where rising
            // stopped. At 60 updates per second the running sum swings about 6 units each way, a
            // 12-unit range over each cycle of about 6.3 seconds.
            if (currActivity == Activities.floating)
            {
                altitude.Y += (float)(Math.Sin(gameTime.TotalGameTime.TotalSeconds)*0.1);
            }

            if (currActivity == Activities.raisingRHand)
            {
                // rArmPos.Y moves 2 up per update. From 0 it reads -22 on the 11th update, is
                // clamped to -20 and the raise ends. The arm keeps that offset while idle, because
                // the nothing branch doesn't reset rArmPos.
                rArmPos += new Vector2(0, -2);
                if(rArmPos.Y < -20)
                {
                    rArmPos = new Vector2(0, -20);
                    // The activity is set to nothing right after the event, so any activity a
                    // handler sets here is overwritten.
                    if (rightHandRaised != null)
                        rightHandRaised(this, null);
                    currActivity = Activities.nothing;
                }
            }
            if (currActivity == Activities.loweringRHand)
            {
                // The reverse of the raise: from -20 it reaches 2 on the 11th update and is
                // clamped to 0.
                rArmPos += new Vector2(0, 2);
                if(rArmPos.Y > 0)
                {
                    rArmPos = new Vector2(0, 0);
                    if (rightHandLowered != null)
                        rightHandLowered(this, null);
                    currActivity = Activities.nothing;
                }
            }
            if(currActivity == Activities.sawingR)
            {
                // Y = (sin(7.77t) - 1) × 10 sweeps the arm between 0 and -20, the same range as a
                // raised hand, about every 0.81 seconds. The offset stays where it was when
                // another activity takes over.
                rArmPos = new Vector2(0, (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * 7.77f) - 1) * 10;
                
            }
            if(currActivity == Activities.sawingL)
            {
                lArmPos = new Vector2(0, (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * 7.77f) - 1) * 10;

            }
            if (currActivity == Activities.circleL)
            {
                // Moves the left arm around a circle of radius 10 about its anchor, at circleSpeed
                // radians per second of game time; the +30 is a constant phase.
                lArmPos = new Vector2((float)Math.Cos(gameTime.TotalGameTime.TotalSeconds * circleSpeed+30), (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * circleSpeed+30))*10;

            }
            if (currActivity == Activities.circleR)
            {
                rArmPos = new Vector2((float)Math.Cos(gameTime.TotalGameTime.TotalSeconds * circleSpeed+30), (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * circleSpeed+30))*10;
            }
            if (currActivity == Activities.walking)
            {
                // Movement.MoveTarget gets the current position, walkTarget and walkSpeed each
                // update, and its result becomes the new position.
                position = Movement.MoveTarget(position, walkTarget, walkSpeed);


                // The feet bob 15 units at 15 × walkSpeed radians per second. The right foot's +30
                // phase keeps the two feet out of step. Arrival zeroes both offsets.
                rFootPos = new Vector2(0, (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * (15*walkSpeed) + 30)) * 15;
                lFootPos = new Vector2(0, (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * (15*walkSpeed))) * 15; 

                if(Movement.IsAtTarget(position, walkTarget, walkSpeed))
                {
                    currActivity = Activities.nothing;
                    rFootPos = Vector2.Zero;
                    lFootPos = Vector2.Zero;
                }
            }
            if (currActivity == Activities.walkingScale)
            {
                // The step passed on is walkSpeed times the length of scale. At scale (1, 1) that
                // is walkSpeed × 1.414; at (0.5, 0.5) it is half as much, so a shrinking figure
                // slows down.
                position = Movement.MoveTarget(position, walkTarget, walkSpeed*(scale.Length()));


                rFootPos = new Vector2(0, (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * (15 * walkSpeed) + 30)) * 15;
                lFootPos = new Vector2(0, (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * (15 * walkSpeed))) * 15;
                // walkProgress is the fraction of the straight-line distance already covered. For
                // example, start (0, 0), target (100, 0) and position (25, 0) give 0.25, so scale is
                // a quarter of the way from the start scale to the end scale.
                float walkProgress = (position - walkStart).Length() / (walkTarget - walkStart).Length();
                // Lerp gives walkScaleStart + (walkScaleEnd - walkScaleStart) × walkProgress. On
                // arrival scale is set exactly to walkScaleEnd.
                scale = Vector2.Lerp(walkScaleStart, walkScaleEnd, walkProgress);
                
                if (Movement.IsAtTarget(position, walkTarget, walkSpeed*scale.Length()))
                {
                    currActivity = Activities.nothing;
                    scale = walkScaleEnd;
                    rFootPos = Vector2.Zero;
                    lFootPos = Vector2.Zero;
                }
            }

            if (currActivity == Activities.pokeL)
            {
                // poking chooses out or back. X drops 2 per update until it passes -20 (at -22 on
                // the 11th update), then climbs 2 per update until it passes 0 and is clamped,
                // which ends the poke.
                if (poking)
                    lArmPos += new Vector2(-2, 0);
                else lArmPos += new Vector2(2, 0);
                if(lArmPos.X < -20)
                {
                    poking = false;
                }
                if(lArmPos.X > 0)
                {
                    lArmPos = new Vector2(0, lArmPos.Y);
                    currActivity = Activities.nothing;
                }
            }

            if (currActivity == Activities.pokeR)
            {
                // Mirror of pokeL: subtracting (-2, 0) adds 2, so the right arm goes out to +22
                // and back.
                if (poking)
                    rArmPos -= new Vector2(-2, 0);
                else rArmPos -= new Vector2(2, 0);
                if (rArmPos.X > 20)
                {
                    poking = false;
                }
                if (rArmPos.X < 0)
                {
                    rArmPos = new Vector2(0, rArmPos.Y);
                    currActivity = Activities.nothing;
                }
            }
            if(currActivity == Activities.stumbleR)
            {
                // The face is forced to shocked on every update of the stumble. Stumble saved the
                // previous expression, which is restored at the end.
                currExpression = Expressions.shocked;
                if (stumbling)
                {
                    // Lean phase: rotation grows by 0.01 per update to about 0.4, roughly 40
                    // updates. Meanwhile position slides 5 scaled units right each update, about
                    // 200 in total at scale 1, and a sine term of up to 2 units is added to Y.
                    // Both arms circle at radius 10 and the right foot bounces 2 units.
                    if (rotation < .4f)
                        rotation += .01f;
                    else stumbling = false;
                    rFootPos = new Vector2(0, (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * (30) + 30)) * 2;
                    // Update has already set rFoot.Rotation to the lean this frame. Zeroing it
                    // here, after that, keeps the right foot upright in Draw while the body tilts.
                    rFoot.Rotation = 0f;
                    position += new Vector2(5, 0)*scale;
                    position += new Vector2(0, (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * (30) + 30))*2;


                    lArmPos = new Vector2((float)Math.Cos(gameTime.TotalGameTime.TotalSeconds * 30 + 30), (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * 30 + 30)) * 10;
                    rArmPos = new Vector2((float)Math.Cos(gameTime.TotalGameTime.TotalSeconds * 30 + 30), (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * 30 + 30)) * 10;
                }
                else
                {
                    // Recovery phase: rotation drops 0.1 per update, about five updates from 0.4.
                    // It then snaps to 0, ends the activity and brings back the saved expression.
                    // The figure stays where it slid to.
                    rotation -= .1f;
                    if (rotation < 0)
                    {
                        rotation = 0;
                        currActivity = Activities.nothing;
                        currExpression = expressionAfterStumbling;
                    }
                }

            }
            if (currActivity == Activities.stumbleL)
            {
                // Mirror of stumbleR: it leans to -0.4, slides left, and recovers toward 0 from
                // below.
                currExpression = Expressions.shocked;
                if (stumbling)
                {
                    if (rotation > -.4f)
                        rotation -= .01f;
                    else stumbling = false;
                    lFootPos = new Vector2(0, (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * (30) + 30)) * 2;
                    lFoot.Rotation = 0f;
                    position -= new Vector2(5, 0) * scale;
                    position -= new Vector2(0, (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * (30) + 30))*2;


                    lArmPos = new Vector2((float)Math.Cos(gameTime.TotalGameTime.TotalSeconds * 30 + 30), (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * 30 + 30)) * 10;
                    rArmPos = new Vector2((float)Math.Cos(gameTime.TotalGameTime.TotalSeconds * 30 + 30), (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * 30 + 30)) * 10;
                }
                else
                {
                    rotation += .1f;
                    if (rotation > 0)
                    {
                        rotation = 0;
                        currActivity = Activities.nothing;
                        currExpression = expressionAfterStumbling;
                    }
                }
            }

           
            
        }    

        /// <summary>
        /// Talk(String) sets soundOrDuration, so talking lasts while the cue plays. Talk(TimeSpan)
        /// counts talkDuration down by elapsed game time. mouthTalk only advances while talking, so
        /// its animation pauses between lines.
        /// </summary>
        public void ManageTalking(GameTime gameTime)
        {
            if(talking)
            {
                if(soundOrDuration)
                {
                    mouthTalk.Update(gameTime);

                    
                    if (!GameManager.audio.IsSoundPlaying(talkSound))
                    {
                        talking = false;
                    }
                }
                else
                {
                    mouthTalk.Update(gameTime);

                    talkDuration -= gameTime.ElapsedGameTime;
                    // The end test is strictly below zero. Talk(TimeSpan.FromSeconds(1)) at 60
                    // updates per second reaches about zero after 60 updates and stops on the
                    // next; talkDuration is then clamped to zero.
                    if (talkDuration < TimeSpan.Zero)
                    {
                        talkDuration = TimeSpan.Zero;
                        talking = false;
                    }

                }
            }
        }

        /// <summary>
        /// Shared by every figure, so all blink intervals come from one random sequence.
        /// </summary>
        private static Random rand = new Random();
        /// <summary>
        /// Starts at zero, so the first update with elapsed time goes below zero and blinks at
        /// once.
        /// </summary>
        private TimeSpan timeTilNextBlink = TimeSpan.Zero;

        /// <summary>
        /// While awake, it counts down and plays eye animation 1 each time the timer passes zero.
        /// rand.Next(5, 15) then waits a whole number of seconds from 5 to 14. While sleepy the
        /// timer is frozen and the eye is pinned to frame 3 on every update.
        /// </summary>
        public void ManageBlinking(GameTime gameTime)
        {
            if (!sleepy)
            {
                timeTilNextBlink -= gameTime.ElapsedGameTime;

                if (timeTilNextBlink < TimeSpan.Zero)
                { //time to blink.
                    eye.Play(1); //blinking animation
                    timeTilNextBlink = TimeSpan.FromSeconds(rand.Next(5, 15)); //time til next blink
                }

            }
            else eye.CurrFrame = 3;
        }

        /// <summary>
        /// Draw order is the layering. The shadow always comes first. Facing down, the backpack and
        /// feet are behind the body, and the arms go behind it when unsleeved and in front of it
        /// when sleeved. Facing up, the body covers the arms and the backpack is drawn over everything.
        /// </summary>
        public void Draw(SpriteBatch batch)
        {

            shadow.Draw(batch);

            // Facing down, the eye is drawn over the body and the mouth over everything else.
            // While talking, mouthTalk replaces the expression mouth.
            if (currDirection == Direction.Down)
            {
                // The backpack is skipped while it keeps the empty asset name it is created with;
                // SetBackPack replaces it. Facing down it is unflipped and drawn behind the body.
                if (backpack.AssetName != "")
                {
                    backpack.Effect = SpriteEffects.None;
                    backpack.Draw(batch);
                }
                lFoot.Draw(batch, Color.White);
                rFoot.Draw(batch, Color.White);
                if (!sleeved)
                    DrawArms(batch);
                bodyDown.Draw(batch, bodyDown.Position, Color.White);
                eye.Draw(batch);
                if (sleeved)
                    DrawArms(batch);
                if (!talking)
                {
                    if (currExpression == Expressions.smile)
                        mouthSmile.Draw(batch);
                    if (currExpression == Expressions.shocked)
                        mouthShocked.Draw(batch);
                    if (currExpression == Expressions.sad)
                        mouthSad.Draw(batch);
                }
                else
                {
                    mouthTalk.Draw(batch);
                }

            }
            // Facing up there is no eye or mouth. bodyUp is drawn at bodyDown.Position, which
            // Update sets to the same point, and the flipped backpack goes on top. With Left or
            // Right neither branch runs, so only the shadow is drawn.
            if (currDirection == Direction.Up)
            {
                lFoot.Draw(batch, Color.White);
                rFoot.Draw(batch, Color.White);
                DrawArms(batch);
                bodyUp.Draw(batch, bodyDown.Position, Color.White);
                if (backpack.AssetName != "")
                {
                    backpack.Effect = SpriteEffects.FlipHorizontally;
                    backpack.Draw(batch);
                }
                
            }
                
        }


        /// <summary>
        /// Draws both arm skeletons with primitives, without sprites, at the arm positions Update
        /// set.
        /// </summary>
        public void Draw(PrimitiveBatch primBatch)
        {
            armLeft.Draw(primBatch);
            armRight.Draw(primBatch);
        }

        /// <summary>
        /// Each segment sprite is turned to its bone's absoluteRotation and drawn at the bone's
        /// absolute translation plus the arm position, so bones[0], bones[1] and bones[2] carry
        /// bicep, forearm and hand. The front-hand positions stored here are what LeftHandPosition
        /// and RightHandPosition return, and what held objects follow on the next Update.
        /// </summary>
        public void DrawArms(SpriteBatch batch)
        {

            if (currDirection == Direction.Down)
            {
                //left arm
                bicepLeft.Rotation = armLeft.bones[0].absoluteRotation; 
                Vector2 lArm = new Vector2(armLeft.bones[0].absolute.Translation.X,
                    armLeft.bones[0].absolute.Translation.Y);
                bicepLeft.Draw(batch, lArm + armLeft.position, Color.White);

                //right arm
                bicepRight.Rotation = armRight.bones[0].absoluteRotation;
                Vector2 rArm = new Vector2(armRight.bones[0].absolute.Translation.X,
                    armRight.bones[0].absolute.Translation.Y);
                bicepRight.Draw(batch, rArm + armRight.position, Color.White);

                //sleeve left
                if (sleeved)
                {
                    // Sleeves take the bicep angle plus 0.58 on the left and minus 0.58 on the
                    // right. They are drawn at the position Update copied from the arm.
                    sleeveLeft.Rotation = armLeft.bones[0].absoluteRotation + 0.58f;
                    sleeveLeft.Effect = SpriteEffects.FlipHorizontally;
                    sleeveLeft.Draw(batch, Color.White);
                }
                if (sleeved)
                {
                    sleeveRight.Rotation = armRight.bones[0].absoluteRotation - .58f ;
                    sleeveRight.Draw(batch, Color.White);
                }

                // A 100 by 70 patch of the body texture, taken from (150, 330), is drawn at
                // absolutePosition with origin (49, 39), from 100/2 - 1 and 70/2 + 4. It comes
                // after the biceps and sleeves and before the forearms, so it lies over the upper
                // arms but under the forearms and hands.
                Rectangle sourceRectangle = new Rectangle(150, 330, 100, 70);
                bodyDown.Draw(batch, this.absolutePosition, sourceRectangle, Color.White,
                    new Vector2(sourceRectangle.Width / 2-1, sourceRectangle.Height / 2+4 ));
                //fore armleft
                foreArmLeft.Rotation = armLeft.bones[1].absoluteRotation;
                Vector2 foreLArm = new Vector2(armLeft.bones[1].absolute.Translation.X,
                    armLeft.bones[1].absolute.Translation.Y);
                foreArmLeft.Draw(batch, foreLArm + armLeft.position, Color.White);

                //fore armright
                foreArmRight.Rotation = armRight.bones[1].absoluteRotation;
                Vector2 foreRArm = new Vector2(armRight.bones[1].absolute.Translation.X,
                    armRight.bones[1].absolute.Translation.Y);
                foreArmRight.Draw(batch, foreRArm + armRight.position, Color.White);

                //hand left
                handLeft.Scale = scale;
                handRight.Scale = scale;
                handLeft.Rotation = armLeft.bones[2].absoluteRotation;
                Vector2 hLeft = new Vector2(armLeft.bones[2].absolute.Translation.X,
                    armLeft.bones[2].absolute.Translation.Y);
                // handLeft.Position is stored, not just used for drawing, because LeftHandPosition
                // and the held object read it.
                handLeft.Position = hLeft + armLeft.position;
                handLeft.Draw(batch, hLeft + armLeft.position, Color.White);

                //hand right
                handRight.Effect = SpriteEffects.FlipHorizontally;
                handRight.Rotation = armRight.bones[2].absoluteRotation;
                Vector2 hRight = new Vector2(armRight.bones[2].absolute.Translation.X,
                    armRight.bones[2].absolute.Translation.Y);
                handRight.Position = hRight + armRight.position;
                handRight.Draw(batch, hRight + armRight.position, Color.White);

                //draw objects in hands (not animated)
                if (objInLeftHand != null)
                    objInLeftHand.Draw(batch);
                if (objInRightHand != null)
                    objInRightHand.Draw(batch);
            }
            // Facing up, the held objects are drawn first, behind the arms. The back-of-hand
            // sprites replace the front hands, and the sleeves go on last, over the hands.
            // handLeft.Position and handRight.Position are not written here, so held objects keep
            // the last down-facing hand positions.
            if (currDirection == Direction.Up)
            {
                //left arm
                if (objInLeftHand != null)
                    objInLeftHand.Draw(batch);
                if (objInRightHand != null)
                    objInRightHand.Draw(batch);

                bicepLeft.Rotation = armLeft.bones[0].absoluteRotation;
                Vector2 lArm = new Vector2(armLeft.bones[0].absolute.Translation.X,
                    armLeft.bones[0].absolute.Translation.Y);
                bicepLeft.Draw(batch, lArm + armLeft.position, Color.White);

                //fore armleft
                foreArmLeft.Rotation = armLeft.bones[1].absoluteRotation;
                Vector2 foreLArm = new Vector2(armLeft.bones[1].absolute.Translation.X,
                    armLeft.bones[1].absolute.Translation.Y);
                foreArmLeft.Draw(batch, foreLArm + armLeft.position, Color.White);

                //right arm
                bicepRight.Rotation = armRight.bones[0].absoluteRotation;
                Vector2 rArm = new Vector2(armRight.bones[0].absolute.Translation.X,
                    armRight.bones[0].absolute.Translation.Y);
                bicepRight.Draw(batch, rArm + armRight.position, Color.White);

                //fore armright
                foreArmRight.Rotation = armRight.bones[1].absoluteRotation;
                Vector2 foreRArm = new Vector2(armRight.bones[1].absolute.Translation.X,
                    armRight.bones[1].absolute.Translation.Y);
                foreArmRight.Draw(batch, foreRArm + armRight.position, Color.White);

                //hand left
                backHandLeft.Scale = scale;
                backHandRight.Scale = scale;
                backHandLeft.Rotation = armLeft.bones[2].absoluteRotation;
                Vector2 hLeft = new Vector2(armLeft.bones[2].absolute.Translation.X,
                    armLeft.bones[2].absolute.Translation.Y);
                backHandLeft.Position = hLeft + armLeft.position;
                backHandLeft.Draw(batch, hLeft + armLeft.position, Color.White);

                //hand right
                backHandRight.Effect = SpriteEffects.FlipHorizontally;
                backHandRight.Rotation = armRight.bones[2].absoluteRotation;
                Vector2 hRight = new Vector2(armRight.bones[2].absolute.Translation.X,
                    armRight.bones[2].absolute.Translation.Y);
                backHandRight.Position = hRight + armRight.position;
                backHandRight.Draw(batch, hRight + armRight.position, Color.White);

                //sleeve left
                if (sleeved)
                {
                    sleeveLeft.Rotation = armLeft.bones[0].absoluteRotation + 0.58f;
                    sleeveLeft.Effect = SpriteEffects.FlipHorizontally;
                    sleeveLeft.Draw(batch, Color.White);
                }
                if (sleeved)
                {
                    sleeveRight.Rotation = armRight.bones[0].absoluteRotation - .58f;
                    sleeveRight.Draw(batch, Color.White);
                }

            }
        }

        //other
        public void SetObjectInHand(String assetName, Vector2 offset, Vector2 scale, SpriteEffects effect, bool leftOrRight)
        {
            // true puts the object in the left hand. A new ObjectInHand replaces any earlier one,
            // and its sprite loads at once from GameManager.content, so this can be called after
            // LoadContent. offset and scale are in unscaled units; ObjectInHand.Update combines
            // them with the figure scale.
            if(leftOrRight)
            {
                objInLeftHand = new ObjectInHand(new Sprite(assetName), offset, scale, effect);
                objInLeftHand.LoadContent(GameManager.content);
            }
            else
            {
                objInRightHand = new ObjectInHand(new Sprite(assetName), offset, scale, effect);
                objInRightHand.LoadContent(GameManager.content);
            }
        }

        /// <summary>
        /// true selects the left arm. bone indexes that arm's bones; DrawArms uses 0 to 2 for
        /// bicep, forearm and hand. While currActivity is nothing, ManageActivities rewrites the
        /// rest pose every update, so the value lasts only under another activity.
        /// </summary>
        public void SetBones(Boolean leftOrRight, int bone, float rotation)
        {
            if (leftOrRight)
                armLeft.bones[bone].rotation = rotation;
            else armRight.bones[bone].rotation = rotation;
        }

        /// <summary>
        /// Loads at once from GameManager.content. Draw shows the backpack once it has this asset
        /// name.
        /// </summary>
        public void SetBackPack(String assetName)
        {
            backpack = new Sprite(assetName);
            backpack.LoadContent(GameManager.content);
           
        }
        /// <summary>
        /// Replaces the front body sprite and loads it at once. Update sets its position, scale and
        /// rotation from the next frame on.
        /// </summary>
        public void SetBodyDown(String assetName)
        {
            bodyDown = new Sprite(assetName);
            bodyDown.LoadContent(GameManager.content);
        }

        /// <summary>
        /// false uses the right arm, true the left. The chosen front and back hands become the
        /// apple hand, and the arm gets a new storyboard. The bicep goes 0, then 1.5, then 0.3
        /// (negative on the right) and the forearm 0, 1, 0, at 0, 1 and 2 seconds. The bite sound
        /// plays at 1 second. At 2 seconds finishEating resets all four hands to idle and the
        /// activity to nothing. The end angles equal the rest pose, so the arm does not jump.
        /// </summary>
        public void EatApple(bool leftOrRight)
        {
            StoryBoardHandler playBiteSound, finishEating;
            if (!leftOrRight)
            {
                handRight = Sprite.Copy(appleHand);
                backHandRight = Sprite.Copy(appleHand);
                currActivity = Activities.eatingAppleR;
                armRightAnimation = new Bone2DStoryBoard(
                new KeyValuePair<String, Bone2D>("1", armRight.bones[0]),
                new KeyValuePair<String, Bone2D>("2", armRight.bones[1]),
                new KeyValuePair<String, Bone2D>("3", armRight.bones[2]));
                armRightAnimation.AddRotationKey("1", //bicep
                  new Keyframe(TimeSpan.FromSeconds(0), 0.0f), 
                  new Keyframe(TimeSpan.FromSeconds(1), -1.5f), new Keyframe(TimeSpan.FromSeconds(2), -0.3f));

                armRightAnimation.AddRotationKey("2", //forearm
                 new Keyframe(TimeSpan.FromSeconds(0), 0.0f), new Keyframe(TimeSpan.FromSeconds(1), -1.0f),
                  new Keyframe(TimeSpan.FromSeconds(2), 0.0f));

                playBiteSound = (sender, args) => GameManager.audio.PlaySound("Apple Bite");
                
                armRightAnimation.AddEvent(TimeSpan.FromSeconds(1), playBiteSound);
                
                finishEating = (sender, args) =>
                {
                    currActivity = Activities.nothing;
                    handLeft = Sprite.Copy(idleHand);
                    backHandLeft = Sprite.Copy(idleHand);
                    handRight = Sprite.Copy(idleHand);
                    backHandRight = Sprite.Copy(idleHand);
                };
                
                armRightAnimation.AddEvent(TimeSpan.FromSeconds(2), finishEating);
                armRightAnimation.Start();

            }
            else
            {
                handLeft = Sprite.Copy(appleHand);
                backHandLeft = Sprite.Copy(appleHand);
                currActivity = Activities.eatingAppleL;
                armLeftAnimation = new Bone2DStoryBoard(
                new KeyValuePair<String, Bone2D>("1", armLeft.bones[0]),
                new KeyValuePair<String, Bone2D>("2", armLeft.bones[1]),
                new KeyValuePair<String, Bone2D>("3", armLeft.bones[2]));
                armLeftAnimation.AddRotationKey("1",
                    new Keyframe(TimeSpan.FromSeconds(0), 0.0f),
                  new Keyframe(TimeSpan.FromSeconds(1), 1.5f), new Keyframe(TimeSpan.FromSeconds(2), 0.3f));
                armLeftAnimation.AddRotationKey("2",
                    new Keyframe(TimeSpan.FromSeconds(0), 0.0f), new Keyframe(TimeSpan.FromSeconds(1), 1f),
                    new Keyframe(TimeSpan.FromSeconds(2), 0.0f));

                playBiteSound = (sender, args) => GameManager.audio.PlaySound("Apple Bite");
                armLeftAnimation.AddEvent(TimeSpan.FromSeconds(1), playBiteSound);

                finishEating = (sender, args) =>
                {
                    currActivity = Activities.nothing;
                    handLeft = Sprite.Copy(idleHand);
                    backHandLeft = Sprite.Copy(idleHand);
                    handRight = Sprite.Copy(idleHand);
                    backHandRight = Sprite.Copy(idleHand);
                };
                armLeftAnimation.AddEvent(TimeSpan.FromSeconds(2), finishEating);
                armLeftAnimation.Start();

            }
        }

        


        /// <summary>
        /// true requests raisingLHand and false raisingRHand. The right raise runs in
        /// ManageActivities and raises rightHandRaised when it ends.
        /// </summary>
        public void RaiseHand(bool leftOrRight)//again only right
        {
            if (leftOrRight)
            {
                currActivity = Activities.raisingLHand;
            }
            else
            {
                currActivity = Activities.raisingRHand;
            }
        }
        /// <summary>
        /// true requests loweringLHand and false loweringRHand. The right lowering raises
        /// rightHandLowered when the arm is back at zero.
        /// </summary>
        public void LowerHand(bool leftOrRight) //again only right
        {
            if (leftOrRight)
            {
                currActivity = Activities.loweringLHand;
            }
            else
            {
                currActivity = Activities.loweringRHand;
            }
        }
        public void RaiseBothHands()
        {
            
        }

        public void LowerBothHands()
        {
            
        }

        /// <summary>
        /// Walks at a fixed speed without changing scale. The walk ends when Movement.IsAtTarget
        /// returns true for position, walkTarget and walkSpeed.
        /// </summary>
        public void Walk(float speed, Vector2 target)
        {
            currActivity = Activities.walking;
            walkTarget = target;
            walkSpeed = speed;
        }
        /// <summary>
        /// Records the start position and the current scale, so ManageActivities can blend scale by
        /// the share of distance covered and finish at the given scale.
        /// </summary>
        public void Walk(float speed, Vector2 target, Vector2 scale) //scale is final vector
        {
            currActivity = Activities.walkingScale;
            walkTarget = target;
            walkStart = position;
            walkSpeed = speed;
            walkScaleStart = this.scale;
            walkScaleEnd = scale;

        }

        /// <summary>
        /// Replaces only the front hand sprite, so the back hand shown facing up is unchanged. The
        /// idle branch keeps this hand unless both front hands are non-idle.
        /// </summary>
        public void HoldHand(bool leftOrRight)
        {
            if (leftOrRight)
                handLeft = Sprite.Copy(holdHand);
            else handRight = Sprite.Copy(holdHand);
        }

        /// <summary>
        /// Sawing has no end of its own; it runs until another activity is set.
        /// </summary>
        public void Saw(bool leftOrRight)
        {
            if(leftOrRight)
                currActivity = Activities.sawingL;
            else currActivity = Activities.sawingR;
        }

        public void Poke(bool leftOrRight)
        {
            if (leftOrRight)
                currActivity = Activities.pokeL;
            else currActivity = Activities.pokeR;
            // poking starts true so the arm first moves outward; ManageActivities clears it at the
            // far point.
            poking = true;
        }

        public void Circle(bool leftOrRight, float speed)
        {
            if (leftOrRight)
                currActivity = Activities.circleL;
            else currActivity = Activities.circleR;
            // speed is the angular rate, in radians per second of game time, used by the circle
            // formula in ManageActivities.
            circleSpeed = speed;
        }

        public void Jump()
        {
        }

        /// <summary>
        /// The upper arms are set to ±2 radians once, and each forearm swings 0 to ±1 and back over
        /// 2 seconds of storyboard time. Both storyboards are started with buildSpeed, and
        /// ManageActivities restarts them with the same speed.
        /// </summary>
        public void Build(float buildSpeed)
        {
            currActivity = Activities.build;
            this.buildSpeed = buildSpeed;
            handLeft = Sprite.Copy(palmFront);
            backHandLeft = Sprite.Copy(palmBack);
            handRight = Sprite.Copy(palmFront);
            backHandRight = Sprite.Copy(palmBack);
            armRightAnimation = new Bone2DStoryBoard(
               new KeyValuePair<String, Bone2D>("1", armRight.bones[0]),
               new KeyValuePair<String, Bone2D>("2", armRight.bones[1]),
               new KeyValuePair<String, Bone2D>("3", armRight.bones[2]));
            // The bicep is set directly and has no key, so only the forearm (key "2") is animated
            // and the bicep holds at -2.
            armRight.bones[0].rotation = -2f;
            armRightAnimation.AddRotationKey("2", new Keyframe(TimeSpan.FromSeconds(0),
               0f), new Keyframe(TimeSpan.FromSeconds(1),
              -1f), new Keyframe(TimeSpan.FromSeconds(2),
              -0f));
            armRightAnimation.Start(buildSpeed);
           
            armLeftAnimation = new Bone2DStoryBoard(
               new KeyValuePair<String, Bone2D>("1", armLeft.bones[0]),
               new KeyValuePair<String, Bone2D>("2", armLeft.bones[1]),
               new KeyValuePair<String, Bone2D>("3", armLeft.bones[2]));
            armLeft.bones[0].rotation = 2f;
            armLeftAnimation.AddRotationKey("2", new Keyframe(TimeSpan.FromSeconds(0),
               0f), new Keyframe(TimeSpan.FromSeconds(1),
              1f), new Keyframe(TimeSpan.FromSeconds(2),
              -0f));
            armLeftAnimation.Start(buildSpeed);
        }

        /// <summary>
        /// Replaces only the left arm storyboard. The bicep goes 0.3, then 2, then 0.3 and the
        /// forearm -1, -4, -1, at 0, 0.777 and 2 seconds. The eat branch of ManageActivities
        /// restarts each storyboard when it ends, so the motion loops every 2 seconds of storyboard
        /// time. The hands keep whatever sprites they have.
        /// </summary>
        public void Eat()
        {
            currActivity = Activities.eat;

            armLeftAnimation = new Bone2DStoryBoard(
               new KeyValuePair<String, Bone2D>("1", armLeft.bones[0]),
               new KeyValuePair<String, Bone2D>("2", armLeft.bones[1]),
               new KeyValuePair<String, Bone2D>("3", armLeft.bones[2]));
            armLeftAnimation.AddRotationKey("1",
                new Keyframe(TimeSpan.FromSeconds(0), 0.3f), new Keyframe(TimeSpan.FromSeconds(.777f),
              2f), new Keyframe(TimeSpan.FromSeconds(2),
              0.3f));
            armLeftAnimation.AddRotationKey("2",
                new Keyframe(TimeSpan.FromSeconds(0), -1f), new Keyframe(TimeSpan.FromSeconds(.777f),
              -4f), new Keyframe(TimeSpan.FromSeconds(2),
              -1f));
            armLeftAnimation.Start();
        }

        public void JumpRight(bool leftOrRight)
        {
        }

        /// <summary>
        /// Saves the current expression before the stumble overrides it with shocked. The saved
        /// face is restored when the figure is upright again.
        /// </summary>
        public void Stumble(bool leftOrRight)
        {
            if (leftOrRight)
                currActivity = Activities.stumbleL;
            else currActivity = Activities.stumbleR;
            // stumbling true starts the lean phase; ManageActivities clears it at the maximum lean
            // and then recovers.
            stumbling = true;
            expressionAfterStumbling = currExpression;
        }

        /// <summary>
        /// Plays the named sound at once and keeps its cue. ManageTalking ends talking when
        /// GameManager.audio.IsSoundPlaying returns false for that cue.
        /// </summary>
        public void Talk(String soundName)
        {
            talking = true;
            soundOrDuration = true;
            talkSound = GameManager.audio.PlaySound(soundName);
        }

        /// <summary>
        /// A duration of zero or less ends on the next update with elapsed time, because the
        /// countdown test is below zero after subtraction.
        /// </summary>
        public void Talk(TimeSpan duration)
        {
            talking = true;
            soundOrDuration = false;
            talkDuration = duration;
        }

        public void StopAll()
        {

        }

        /// <summary>
        /// The figure rises 0.2 per update until altitude.Y reaches -altitude, then floats. With
        /// zero or a negative value it stops on the first update, with altitude.Y set to the
        /// negated value.
        /// </summary>
        public void Float(float altitude)
        {
            currActivity = Activities.risingToFloat;
            floatHeight = altitude;
        }

        /// <summary>
        /// A sprite carried at a hand. It has its own offset, scale and effect, which Update
        /// combines each frame with the hand position, figure scale and hand angle that
        /// Biblet.Update passes in.
        /// </summary>
        public class ObjectInHand
        {
            public Sprite obj;
            public Vector2 offset;
            public Vector2 scale;
            public SpriteEffects effect;
            public float rotation = 0;
            public ObjectInHand(Sprite obj, Vector2 offsetPos, Vector2 scale, SpriteEffects effect)
            {
                this.obj = obj;
                this.scale = scale;
                offset = offsetPos;
                this.effect = effect;
            }

            public void LoadContent(ContentManager content)
            {
                obj.LoadContent(content);
            }

            /// <summary>
            /// Places the sprite at pos + offset × scale, where scale is the figure-scale parameter
            /// that hides the field, then turns that point around pos by rot. Example: offset (10,
            /// 0), scale (1, 1) and rot π/2 put the object at pos + (0, 10). The sprite's own scale
            /// is the field times the figure scale.
            /// </summary>
            public void Update(Vector2 pos, Vector2 scale, float rot)
            {
                obj.Scale = this.scale*scale;
                obj.Position = offset*scale + pos;
                obj.Effect = effect;
                rotation = rot;
                // The Z rotation matrix turns the offset around the hand by rot.
                obj.Position = pos + Vector2.Transform(obj.Position - pos, Matrix.CreateRotationZ(rotation));
                obj.Rotation = rot;
            }

            public void Draw(SpriteBatch batch)
            {
                obj.Draw(batch);
            }
        }
        public enum Direction
        {
            Up, Left, Right, Down
        }

        /// <summary>
        /// bodyDown is drawn facing down. It also supplies the shoulder patch in DrawArms and the
        /// position bodyUp is drawn at.
        /// </summary>
        protected Sprite bodyDown;
        protected Sprite bodyUp;
        protected Sprite eye;
        /// <summary>
        /// EatApple, Build and Eat replace these wholesale; ManageActivities restarts them for eat
        /// and build.
        /// </summary>
        protected Bone2DStoryBoard armLeftAnimation;
        protected Bone2DStoryBoard armRightAnimation;

        /// <summary>
        /// Public. Draw shows mouthTalk while this is true, and ManageTalking clears it.
        /// </summary>
        public bool talking = false;
        protected Boolean sleepy = false;

        /// <summary>
        /// Template hand sprites, loaded in LoadContent; activities put copies of them into the
        /// four live hand fields.
        /// </summary>
        private Sprite holdHand = new Sprite("Misc//hold hand");
        private Sprite palmFront = new Sprite("Misc//palm front");
        private Sprite palmBack = new Sprite("Misc//palm back");
        private Sprite idleHand = new Sprite("Misc//idle hand");
        private Sprite appleHand = new Sprite("Misc//hand with apple");


        protected Sprite sleeveLeft;
        protected Sprite sleeveRight;
        /// <summary>
        /// Set by the constructors that get a sleeve. It turns on the sleeve updates and switches
        /// the order of arms and body in Draw.
        /// </summary>
        protected bool sleeved = false;

        /// <summary>
        /// Set by SetObjectInHand; null means an empty hand, and Update and DrawArms skip it.
        /// </summary>
        private ObjectInHand objInLeftHand;
        private ObjectInHand objInRightHand;

        /// <summary>
        /// The figure's base point. Walking and stumbling change it inside ManageActivities.
        /// </summary>
        public Vector2 position;
        public Vector2 absolutePosition;
        
        /// <summary>
        /// Added to every part except the shadow; a negative Y lifts the figure.
        /// </summary>
        public Vector2 altitude = Vector2.Zero;
        
        /// <summary>
        /// Per-limb offsets in unscaled pixels, added to the arm or foot anchor after multiplying
        /// by scale.
        /// </summary>
        private Vector2 lArmPos = Vector2.Zero;
        private Vector2 rArmPos = Vector2.Zero;
        private Vector2 lFootPos = Vector2.Zero;
        private Vector2 rFootPos = Vector2.Zero;

        /// <summary>
        /// The whole figure's lean in radians, applied in Update by turning all part offsets.
        /// </summary>
        private float rotation = 0.0f;
        private float opacity = 1.0f;

        private Vector2 scale = Vector2.One;
        /// <summary>
        /// The expression saved by Stumble and restored when the stumble ends.
        /// </summary>
        private Expressions expressionAfterStumbling;
        private float walkSpeed = 0;
        /// <summary>
        /// Speed passed to Start for the build storyboards; Build overwrites it.
        /// </summary>
        private float buildSpeed = 10;
        private float circleSpeed = 0;
        private float floatHeight = 0;
        private Vector2 walkScaleStart = Vector2.One;
        private Vector2 walkScaleEnd = Vector2.One;
        private Vector2 walkTarget = Vector2.Zero;
        private Vector2 walkStart = Vector2.Zero;
        /// <summary>
        /// Phase flags: poking is true on the way out of a poke, stumbling during the lean before
        /// recovery.
        /// </summary>
        private bool poking = false;
        private bool stumbling = false;
        /// <summary>
        /// true means talking ends with talkSound; false means it ends when talkDuration runs out.
        /// </summary>
        private bool soundOrDuration = false;
        private SoundCue talkSound = new SoundCue();
        private TimeSpan talkDuration = TimeSpan.Zero;
        private SoundCue walkSound = new SoundCue();
        private TimeSpan talkTimeLeft = TimeSpan.Zero;

        //bones
        protected Skeleton2D armLeft = new Skeleton2D(
            Vector2.Zero,
            new Vector2[3] {Vector2.Zero,
            new Vector2(0, 87f), new Vector2(0, 60f)});
        /// <summary>
        /// Both arm skeletons start at Vector2.Zero and are moved by Update through
        /// armLeft.position and armRight.position. Each has three bone offsets: Zero, (0, 87) and
        /// (0, 60). DrawArms reads bones[0] to bones[2] for bicep, forearm and hand.
        /// </summary>
        protected Skeleton2D armRight = new Skeleton2D(
            Vector2.Zero,
            new Vector2[3] {Vector2.Zero,
            new Vector2(0, 87f), new Vector2(0, 60f)});
        
        //sprites
        protected Sprite bicepLeft = new Sprite("Misc//arm base");
        protected Sprite foreArmLeft = new Sprite("Misc//arm palm");
        protected Sprite bicepRight = new Sprite("Misc//arm base");
        protected Sprite foreArmRight = new Sprite("Misc//arm palm");

        
        /// <summary>
        /// Live hand sprites: the front pair is drawn facing down, the back pair facing up.
        /// Activities replace them with copies of the templates, so a reference kept to one of them
        /// goes stale after a swap.
        /// </summary>
        protected Sprite handLeft = new Sprite("Misc//idle hand");
        protected Sprite handRight = new Sprite("Misc//idle hand");
        protected Sprite backHandLeft = new Sprite("Misc//idle hand");
        protected Sprite backHandRight = new Sprite("Misc//idle hand");
        protected Sprite lFoot = new Sprite("Misc//leg");
        protected Sprite rFoot = new Sprite("Misc//leg");

        /// <summary>
        /// Each expression has its own mouth sprite; Update moves the shown mouths together to the
        /// rotated mouth offset.
        /// </summary>
        protected Sprite mouthSmile = new Sprite("Misc//smile");
        protected Sprite mouthShocked = new Sprite("Misc//small round");
        protected Sprite mouthLips = new Sprite("Misc//red lips");
        protected Sprite mouthYell = new Sprite("Misc//large round");
        protected Sprite mouthSad = new Sprite("Misc//frown");
        protected Sprite mouthTalk = new Sprite("Misc//talk animation", 1, 10, 36, 20, 10, 10);

        //other
        private Sprite shadow = new Sprite("Misc//BibletShadow");
        /// <summary>
        /// Created with an empty asset name; SetBackPack replaces and loads it.
        /// </summary>
        private Sprite backpack = new Sprite("");

        /// <summary>
        /// Setting this during walkingScale has no lasting effect, because ManageActivities
        /// rewrites scale on every update of that walk.
        /// </summary>
        public Vector2 Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// Walking and stumbling overwrite or move position on each update, so a value set mid-walk
        /// becomes the start of the next step.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Stumbling changes this on each update and returns it to 0 at the end.
        /// </summary>
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public float Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }

        /// <summary>
        /// Returns where Update last placed the foot, including altitude and the walking or
        /// stumbling foot offset.
        /// </summary>
        public Vector2 LeftFootPosition
        {
            get { return lFoot.Position; }
        }

        public Vector2 RightFootPosition
        {
            get { return rFoot.Position; }
        }

        /// <summary>
        /// Returns the value DrawArms last stored while facing down. After a hand sprite is
        /// swapped, it reads the copy's position until the next down-facing Draw.
        /// </summary>
        public Vector2 LeftHandPosition
        {
            get { return handLeft.Position; }
        }
        /// <summary>
        /// The bone angle DrawArms last set on handLeft, passed to the left held object.
        /// </summary>
        public float LeftHandRotation
        {
            get { return handLeft.Rotation; }
        }

        public Vector2 RightHandPosition
        {
            get { return handRight.Position; }
        }

        public float RightHandRotation
        {
            get { return handRight.Rotation; }
        }

        /// <summary>
        /// While true, blinking stops and the eye stays on frame 3.
        /// </summary>
        public bool Sleepy
        {
            get { return sleepy; }
            set { sleepy = value; }
        }
    }
}
