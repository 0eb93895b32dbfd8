using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace LanmeLin{
    /// <summary>
    /// This class instance holds information about a geometry body. when the body is added, it
    /// will be rendered as a DebugRenderer has been instantiated.
    /// </summary>
    public class DebugRendererPrimitive{
        #region class variables

        /// <summary>
        /// Pass this into drawsforthisnumberofframes if you want it to render permanently
        /// </summary>
        public const int PermanentDummyValue = -99;

        /// <summary>
        /// Not read by the deletion logic here; permanence is carried by timerToDeletion holding
        /// PermanentDummyValue.
        /// </summary>
        public bool permanent;

        //Rigid Body specific variables
        public Matrix positionAndRotation;
        public Vector3 scale;

        //either position of another end of line or whatever
        public Vector3 position2;

        //rigid body specific variables
        public Vector4 colour;

        /// <summary>
        /// Used as an index into the geometry slot list, so its integer value must stay below that
        /// list's slot count.
        /// </summary>
        public DebugRendererPrimitiveType type;

        //i time this out, because i don't get access to the draw function. now, i _could_ initialise
        //the varible here... without getting access to the related class...but no
        private int timerToDeletion;

        #endregion

        #region Constructor

        /// <summary>
        /// Instantiat.
        /// </summary>
        public DebugRendererPrimitive(){
            Clear();
        }

        /// <summary>
        /// Instantiat 2
        /// </summary>
        public DebugRendererPrimitive(int numberOfFramesToDrawFor){
            Clear();
            DrawForThisNumberOfFrames(numberOfFramesToDrawFor);
        }

        #endregion

        #region meant to be private methods, atm

        /// <summary>
        /// re-initialise the line
        /// </summary>
        private void Clear(){
            permanent = false;
            positionAndRotation = Matrix.Identity;
            scale = Vector3.One;
            position2 = new Vector3();
            // Alpha is zero by default, so a blending render state would make an untouched
            // primitive invisible.
            colour = new Vector4(1, .2f, .2f, 0);
            type = DebugRendererPrimitiveType.Line;
            // A timer of 1 survives two updates: 1 to 0, then 0 to -1, after which ShouldBeDeleted
            // is true.
            timerToDeletion = 1;
        }

        /// <summary>
        /// all that's needed to make a line look right, is calculate the rotation matrix and scale it by the line's lentgh
        /// </summary>
        public void InitialiseLine(Vector3 startPos, Vector3 endPos, Vector4 col){
            Clear();
            Vector3 direction = endPos - startPos;
            float length = direction.Length();
            // If start and end are equal, length is zero and normalising yields NaN components,
            // which spread into the matrix.
            direction.Normalize();
            // The forward vector is negated so the shape's local +Z axis points from startPos
            // toward endPos; CreateWorld also fails when direction is parallel to the up vector.
            Matrix rotationMat = Matrix.CreateWorld(startPos, -direction, new Vector3(0, 1, 0));

            //make a matrix that scales up/down the vertiex positions of the bone
            Matrix boneScale = Matrix.CreateScale(1f, 1f, length);
            // Scale is applied first, in local space, so the unit-length line along Z is stretched
            // to the full length before being rotated and moved.
            positionAndRotation = boneScale*rotationMat;
            position2 = endPos;
            colour = col;
            type = DebugRendererPrimitiveType.Line;
        }

        #endregion

        #region basic methods needed for the primitive

        /// <summary>
        /// Tells the renderer to keep rendering this input forever.
        /// </summary>
        public void DrawInfinitely(){
            // Calling DrawForThisNumberOfFrames with -99 has the same effect, since only this
            // value is checked.
            timerToDeletion = PermanentDummyValue;
        }

        /// <summary>
        /// Once numberOfFramesToDrawFor frames have updated (not rendered), the debug primitive will be removed.
        /// </summary>
        public void DrawForThisNumberOfFrames(int frames){
            timerToDeletion = frames;
        }

        /// <summary>
        /// decrement's the timer to remove it from the renderer
        /// </summary>
        internal void UpdateDeletionStatus(){
            // The permanent value is negative, so this check must come before the decrement or the
            // primitive would expire.
            if (timerToDeletion == PermanentDummyValue){
                return;
            }
            // Once the timer is below zero it stops changing, so repeated updates keep it at -1
            // for a normal primitive.
            if (timerToDeletion >= 0){
                timerToDeletion--;
            }
        }

        /// <summary>
        /// check to see whether this instance should be removed or not from the debug renderer's body list
        /// </summary>
        internal bool ShouldBeDeleted(){
            // Any other negative value passed to DrawForThisNumberOfFrames, such as -5, is deleted
            // on the first check without counting down.
            return timerToDeletion < 0 && !(timerToDeletion == PermanentDummyValue);
        }

        #endregion
    }
}
