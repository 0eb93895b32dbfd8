/*
 * Keeps a static list of debug shapes, each stored as a type, a colour, a world matrix and a
 * scale, and draws them as line geometry through one shared effect. The Add methods turn
 * endpoints, centres or bone matrices into a placement matrix and append a primitive with a frame
 * count. Update drops the primitives that report they are finished. Draw renders what remains
 * twice, first without depth testing at reduced brightness and then with depth testing at full
 * brightness. LoadContent must run before Draw, because it sets the device, the effect and the
 * shared geometry that every draw call uses.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;

//------------
#region DebugRenderer HowTo

/*------------

DebugRenderer is a debug class for rendering simple Primtives such as lines, planes, boxes, cylinder,
spheres (anything else which would be useful for debugging. It uses its own effect to render these primatives thus
it will be drawn on top of all scene entities
--------------

TO LOAD:

 
in Game::LoadContent() call:
          DebugRenderer.LoadContent(Services);
  
--------------

USAGE:

Render any primatives in any where, however for performance it is recommended to render them all at once somewhere
common to all update loops, eg GameState::Draw() or something similar and don't let the XNA draw these everytime this function is called
this will mean you can tick-tock over the position of these objects and allow it to interpolate each draw.

To Render a Line:
    DebugRenderer.AddLine(new Vector3(startPos), new Vector3(endPos) , Color colour , numFramesToRender);
    
To Render a Vector (arrow):
     DebugRenderer.AddArrow(new Vector3(), new Vector3(endPos...)); 

To render a Bone (arrow with small axes) :
    Bones are rendered with a matrix specifying its start position, and rotation thus:
    DebugRenderer.AddBone(Matrix transform, float length , Color colour , numFramesToRender);

To render box around a object
    e.g:
    DebugRenderer.AddBox(new Vector3(posOfBox) , matrixOrientationOfObject ,new Vector3(dimensionOfBox) , colour,numFramesToRender);    	

To render a box around a object aligned to axes:
    DebugRenderer.AddBoxAxisAligned(new Vector3(posOfBox) , new Vector3(dimensionOfBox) , colour,numFramesToRender);    

To render axes
    Matrix orient;
    DebugRenderer.AddAxes(orient , new Vector3(scale) ,numFrames);

To render plane in the current orientation of the object
    DebugRenderer.AddPlane(new Vector3(centrePos),Matrix.Identity, widthOfPlane , colour ,numFrames);

To just render a plane in the xz axes centre around the xz
    DebugRenderer.AddPlaneXZ(new Vector3(centrePos),widthOfPlane , colour ,numFrames); 

To just render a plane in the xy axes centre around the xy    
    DebugRenderer.AddPlaneXY(new Vector3(centrePos),widthOfPlane , colour ,numFrames); 

To just render a plane in the zy axes centre around the zy    
    DebugRenderer.AddPlaneZY(new Vector3(centrePos),widthOfPlane , colour ,numFrames); 
    
To render a circle 
    DebugRenderer.AddCircle(new Vector3(centrePos), diameter , colour ,   numFramesToRender);

To render a sphere
    DebugRenderer.AddSphere(new Vector3(centrePos), diameter , colour , numFramesToRender);

To render a capsule (a tube with a sphere end caps)
    DebugRenderer.AddCapsule(new Vector3(point1) , new Vector3(point2) , diameterCapsule , colour , numFramesToRender);

------------*/


#endregion DebugRenderer HowTo

namespace LanmeLin
{
	/// <summary>
	/// Every member is static, so all callers in the program add to and draw from the same single
	/// list, and no instance is ever created.
	/// </summary>
	public class DebugRenderer
	{
		/// <summary>
		/// Loaded in LoadContent. Its View, Projection, World and LineColour parameters are set
		/// before each primitive's pass.
		/// </summary>
		static Effect				lineEffect;
		/// <summary>
		/// Created in LoadContent over the Resource1 resource manager, so the effect is read from
		/// embedded resources rather than the game's content folder.
		/// </summary>
		static ResourceContentManager	contentManager;
		static GraphicsDevice		graphicsDevice;
		/// <summary>
		/// Insertion order is draw order. Add methods append to this list, while Update swaps in a
		/// filtered copy instead of removing entries in place.
		/// </summary>
		static LinkedList<DebugRendererPrimitive> primitivesRenderList = new LinkedList<DebugRendererPrimitive>();

        /// <summary>
        /// Both matrices are overwritten at the start of every Draw before anything reads them, so
        /// these initial values never reach the effect.
        /// </summary>
        static Matrix viewMatrix = Matrix.Identity;
        static Matrix projMatrix = Matrix.CreatePerspectiveFieldOfView(1, 1, 0.1f, 10.0f);
        

		static public bool LoadContent(GameServiceContainer gameServices)
		{
			// The graphics device service must already be registered in the container. If it is
			// missing, GetService yields null and reading GraphicsDevice on the next line throws.
			IGraphicsDeviceService graphics = (IGraphicsDeviceService)gameServices.GetService(typeof(IGraphicsDeviceService));
			graphicsDevice = graphics.GraphicsDevice;
			contentManager = new ResourceContentManager(gameServices, LanmeLin.Resource1.ResourceManager);
			// Every Draw helper relies on this effect having View, Projection, World and
			// LineColour parameters and at least one technique with one pass.
			lineEffect = contentManager.Load<Effect>("LineRendererXBOX");

			// Builds the shared vertex data once. Draw and every Draw helper render from it
			// through DebugRendererPrimitiveGeometry, so this must finish before the first Draw.
			DebugRendererPrimitiveGeometry.CreatePrimtives(graphicsDevice);

			// Returns true whenever it returns at all; any failure in the calls above surfaces as
			// an exception instead.
			return true;
		}


        /// <summary>
        /// Lifetimes only move forward here, because Draw never touches a primitive's status. The
        /// frame counts given to the Add methods are therefore counted in calls to this method, not
        /// in calls to Draw.
        /// </summary>
        static public void Update()
        {
            // An empty list needs no work, so the current list object is kept as it is.
            if (primitivesRenderList.First == null) return;

            // Survivors go into a fresh list rather than being removed from the list being
            // enumerated, which a LinkedList enumerator would reject. Their relative order is
            // kept.
            LinkedList<DebugRendererPrimitive> newPosToDraw = new LinkedList<DebugRendererPrimitive>();

            foreach (DebugRendererPrimitive prim in primitivesRenderList)
            {
                // The status is advanced before it is tested, so each primitive is judged on its
                // state after this step.
                prim.UpdateDeletionStatus();
                if (!prim.ShouldBeDeleted())
                {
                    newPosToDraw.AddLast(prim);
                }
            }
            primitivesRenderList = newPosToDraw;
        }

		/// <summary>
		/// Only draws and never removes anything, so a shape added for one frame keeps appearing in
		/// every Draw until Update runs.
		/// </summary>
		static public void Draw(Matrix view , Matrix projection)
		{
            viewMatrix = view;
            projMatrix = projection; 
            
            // Set once here and then used for every primitive in both passes.
            DebugRendererPrimitiveGeometry.SetVertexDeclarationToDevice(graphicsDevice);
			
            // View and projection are the same for all primitives, so they are set once. World and
            // LineColour change per primitive inside the helpers.
            lineEffect.Parameters["View"].SetValue(viewMatrix);
            lineEffect.Parameters["Projection"].SetValue(projMatrix);

            int passNum = 0;
			// Each primitive is drawn twice. Pass 0 ignores depth at 0.2 brightness, so parts
			// hidden behind scene geometry still show as dim lines. Pass 1 tests depth at full
			// brightness, so the visible parts are drawn again, bright, over the dim copy.
			for(passNum = 0 ; passNum < 2 ; ++passNum)
			{
				if (passNum == 0)
				{
					//	We need to first figure out what we want to draw on top of everything else.
					//	Because of this we set the depth buffer to be off so it will be rendered on top of everything regardless of what has been
					//	written into the back buffer.
					SetBrightnessOfLine(0.2f); //lower brightness if behind obj
					graphicsDevice.RenderState.DepthBufferEnable = false ;
				}
				else
				{
					//	Render the lines which are NOT behind the 
					//	scene.
					SetBrightnessOfLine(1.0f);
					graphicsDevice.RenderState.DepthBufferEnable = true ;
				}
				
				
				foreach (DebugRendererPrimitive prim in primitivesRenderList)
				{
                    // Line, and any type not listed below, falls through to the default case,
                    // which draws the Line geometry.
                    switch(prim.type)
                    {
                        case DebugRendererPrimitiveType.Arrow:
                            DrawArrowPrimitive(prim);
                        break;
                        
                        case DebugRendererPrimitiveType.Bone:
                            DrawBone(prim);
                        break;

                        case DebugRendererPrimitiveType.Plane:
                            DrawPlane(prim);
                        break;

                        case DebugRendererPrimitiveType.Sphere:
                            DrawSphere(prim);
                        break;

                        case DebugRendererPrimitiveType.Circle:
                            DrawCircle(prim);
                        break;

                        case DebugRendererPrimitiveType.Box:
                            DrawBoxPrimitive(prim);
                        break;

                        case DebugRendererPrimitiveType.CapsuleTube:
                            DrawCapsuleTube(prim);
                        break;
                            
                        default:
                            DrawLinePrimitive(prim);
                        break;
                    }
				}
			}

			
			// Leaves depth testing switched on for whatever the game draws next. Brightness is
			// also left at 1.0 by the second pass.
			graphicsDevice.RenderState.DepthBufferEnable = true ;	
		}

        //	This is the factor we draw the lines ontop of the scene when they are hidden
        static float brightness=1.0f;
        /// <summary>
        /// Affects only colours set afterwards through SetColourToEffect. Draw sets brightness
        /// itself for each pass, so any value set from outside is replaced at the next Draw.
        /// </summary>
        static public void SetBrightnessOfLine(float bright)
        {
            brightness=bright;
        }

        /// <summary>
        /// Scales red, green and blue but leaves alpha alone. col is a copy of the Vector4, so the
        /// primitive's stored colour is unchanged. For example, (1, 0.5, 0, 1) at brightness 0.2
        /// becomes (0.2, 0.1, 0, 1).
        /// </summary>
        static private void SetColourToEffect(Vector4 col)
        {
            col.X *= brightness;
            col.Y *= brightness;
            col.Z *= brightness;

            lineEffect.Parameters["LineColour"].SetValue(col);
        }

        /// <summary>
        /// No extra scale is applied, because RotateAndScaleZOnto has already stretched the
        /// placement matrix along Z by the segment length.
        /// </summary>
        static private void DrawLinePrimitive(DebugRendererPrimitive prim)
        {
            Matrix world = prim.positionAndRotation;

            lineEffect.Parameters["World"].SetValue(world);
            SetColourToEffect(prim.colour);

            // Parameters are set before Begin so the pass picks them up. Begin and End wrap each
            // single draw, so every primitive pays for its own effect begin and end.
            lineEffect.Begin();
            lineEffect.Techniques[0].Passes[0].Begin();
            DebugRendererPrimitiveGeometry.DrawShapePrimtive(graphicsDevice, DebugRendererPrimitiveType.Line);
            lineEffect.Techniques[0].Passes[0].End();
            lineEffect.End();

        }

        /// <summary>
        /// Arrows built from two points carry their length in positionAndRotation. Arrows placed by
        /// a Y rotation carry no scale and draw at the arrow geometry's own size.
        /// </summary>
        static private void DrawArrowPrimitive(DebugRendererPrimitive prim)
        {
            Matrix world = prim.positionAndRotation;

            lineEffect.Parameters["World"].SetValue(world);
            SetColourToEffect(prim.colour);

            lineEffect.Begin();
            lineEffect.Techniques[0].Passes[0].Begin();
            DebugRendererPrimitiveGeometry.DrawShapePrimtive(graphicsDevice, DebugRendererPrimitiveType.Arrow);
            lineEffect.Techniques[0].Passes[0].End();
            lineEffect.End();

        }

        static private void DrawBoxPrimitive(DebugRendererPrimitive prim)
        {
            // Scale comes first, so the box is sized along its own axes before it is rotated and
            // moved. The full per-axis vector is used, so boxes need not be cubes.
            Matrix world = Matrix.CreateScale(prim.scale) * prim.positionAndRotation;

            lineEffect.Parameters["World"].SetValue(world);
            SetColourToEffect(prim.colour);

            lineEffect.Begin();
            lineEffect.Techniques[0].Passes[0].Begin();
            DebugRendererPrimitiveGeometry.DrawShapePrimtive(graphicsDevice, DebugRendererPrimitiveType.Box);
            lineEffect.Techniques[0].Passes[0].End();
            lineEffect.End();
        }

        static private void DrawBone(DebugRendererPrimitive prim)
        {
            // Only scale.Z is used, as a uniform factor. AddBone fills all three components with
            // the length, so any component would give the same result.
            Matrix world = Matrix.CreateScale(prim.scale.Z) * prim.positionAndRotation;

            lineEffect.Parameters["World"].SetValue(world);
            SetColourToEffect(prim.colour);

            lineEffect.Begin();
            lineEffect.Techniques[0].Passes[0].Begin();
            DebugRendererPrimitiveGeometry.DrawShapePrimtive(graphicsDevice, DebugRendererPrimitiveType.Bone);
            lineEffect.Techniques[0].Passes[0].End();
            lineEffect.End();
        }
        
        static private void DrawSphere(DebugRendererPrimitive prim)
        {
            // Uniform scale taken from X. AddSphere stores the diameter in all three components.
            Matrix world = Matrix.CreateScale(prim.scale.X) * prim.positionAndRotation;

            lineEffect.Parameters["World"].SetValue(world);
            SetColourToEffect(prim.colour);

            lineEffect.Begin();
            lineEffect.Techniques[0].Passes[0].Begin();
            DebugRendererPrimitiveGeometry.DrawShapePrimtive(graphicsDevice, DebugRendererPrimitiveType.Sphere);
            lineEffect.Techniques[0].Passes[0].End();
            lineEffect.End();

        }

        static private void DrawCircle(DebugRendererPrimitive prim)
        {
            // Uniform scale taken from X. AddCircle stores the diameter in all components, and its
            // placement is translation only, so the circle keeps the geometry's own orientation.
            Matrix world = Matrix.CreateScale(prim.scale.X) * prim.positionAndRotation;

            lineEffect.Parameters["World"].SetValue(world);
            SetColourToEffect(prim.colour);

            lineEffect.Begin();
            lineEffect.Techniques[0].Passes[0].Begin();
            DebugRendererPrimitiveGeometry.DrawShapePrimtive(graphicsDevice, DebugRendererPrimitiveType.Circle);
            lineEffect.Techniques[0].Passes[0].End();
            lineEffect.End();

        }

         static private void DrawPlane(DebugRendererPrimitive prim)
        {
            // Uniform scale taken from Z. Every plane Add method stores the width in all three
            // components, so planes stay square.
            Matrix world = Matrix.CreateScale(prim.scale.Z) * prim.positionAndRotation;

            lineEffect.Parameters["World"].SetValue(world);
            SetColourToEffect(prim.colour);

            lineEffect.Begin();
            lineEffect.Techniques[0].Passes[0].Begin();
            DebugRendererPrimitiveGeometry.DrawShapePrimtive(graphicsDevice, DebugRendererPrimitiveType.Plane);
            lineEffect.Techniques[0].Passes[0].End();
            lineEffect.End();

        }

        static private void DrawCapsuleTube(DebugRendererPrimitive prim)
        {
            // The tube scale is (diameter, diameter, 1). X and Y set its thickness, while Z stays
            // 1 because the placement matrix already holds the length. Since this scale is applied
            // before that matrix, the thickness is not stretched by the length.
            Matrix mat = Matrix.CreateScale(prim.scale) * prim.positionAndRotation;

            lineEffect.Parameters["World"].SetValue(mat);
            SetColourToEffect(prim.colour);

            lineEffect.Begin();
            lineEffect.Techniques[0].Passes[0].Begin();
            DebugRendererPrimitiveGeometry.DrawShapePrimtive(graphicsDevice, DebugRendererPrimitiveType.CapsuleTube);
            lineEffect.Techniques[0].Passes[0].End();
            lineEffect.End();
        }

        /// <summary>
        /// The placement maps local Z onto the segment, so a local point at (0, 0, 1) lands on
        /// endPos. Equal endpoints produce a zero-scale matrix.
        /// </summary>
        static public void AddLine(Vector3 startPos, Vector3 endPos, Color colour, int numFramesToRender)
        {
            DebugRendererPrimitive line = new DebugRendererPrimitive();

            line.colour = colour.ToVector4();
            line.positionAndRotation = RotateAndScaleZOnto(startPos, endPos);
            line.type = DebugRendererPrimitiveType.Line ;
            line.DrawForThisNumberOfFrames(numFramesToRender);

            primitivesRenderList.AddLast(line);
        }

        /// <summary>
        /// The shorter overloads throughout default to one frame and, where no colour is given, to
        /// white.
        /// </summary>
        static public void AddLine(Vector3 startPos, Vector3 endPos, Color colour)
        {
            AddLine(startPos, endPos, colour, 1);
        }

        static public void AddLine(Vector3 startPos, Vector3 endPos)
        {
            AddLine(startPos, endPos, Color.White, 1);
        }

        static public void AddLinePermanently(Vector3 startPos, Vector3 endPos, Color colour)
        {
            // PermanentDummyValue (-99) is the frame count used throughout to mean the shape is never
            // removed. Every Permanently overload passes this same value.
            AddLine(startPos, endPos, colour, DebugRendererPrimitive.PermanentDummyValue);
        }


        static public void AddArrow(Vector3 startPos, Vector3 endPos, Color colour , int numFramesToRender)
        {
            // This overload passes the frame count to the constructor, whereas AddLine calls
            // DrawForThisNumberOfFrames after construction.
            DebugRendererPrimitive line = new DebugRendererPrimitive(numFramesToRender);

            line.colour = colour.ToVector4();
            line.positionAndRotation = RotateAndScaleZOnto(startPos, endPos);
            line.type = DebugRendererPrimitiveType.Arrow;

            primitivesRenderList.AddLast(line);
        }

        static public void AddArrow(Vector3 startPos, Vector3 endPos , Color colour)
        {
            AddArrow(startPos, endPos , colour, 1);
        }

        static public void AddArrow(Vector3 startPos, Vector3 endPos)
        {
            AddArrow(startPos, endPos , Color.White, 1);
        }

        static public void AddArrowPermanently(Vector3 startPos, Vector3 endPos , Color colour)
        {
            AddArrow(startPos, endPos, colour , DebugRendererPrimitive.PermanentDummyValue);
        }


        /// <summary>
        /// The rotation is in radians about Y and is applied before the translation, so the arrow
        /// turns in place around startPos.
        /// </summary>
        static public void AddArrow(Vector3 startPos, float rotation, Color col, int numFramesToRender)
        {
            DebugRendererPrimitive line = new DebugRendererPrimitive(numFramesToRender);

            line.colour = col.ToVector4();
            line.positionAndRotation = Matrix.CreateRotationY(rotation) * Matrix.CreateTranslation(startPos);
            line.type = DebugRendererPrimitiveType.Arrow;

            primitivesRenderList.AddLast(line);
        }

        static public void AddArrow(Vector3 startPos, float rotation , Color colour)
        {
            AddArrow(startPos, rotation, colour, 1);
        }

        static public void AddArrow(Vector3 startPos, float rotation)
        {
            AddArrow(startPos, rotation, Color.White, 1);
        }

        static public void AddArrowPermanently(Vector3 startPos, float rotation , Color colour)
        {
            AddArrow(startPos, rotation, colour, DebugRendererPrimitive.PermanentDummyValue);
        }


        /// <summary>
        /// The bone matrix is used as given, including any scale or translation it holds. length
        /// becomes a uniform scale that DrawBone applies before it.
        /// </summary>
        static public void AddBone(Matrix bone, float length, Color colour, int numFramesToRender)
        {
			DebugRendererPrimitive boneprim = new DebugRendererPrimitive();

            boneprim.positionAndRotation = bone;
            boneprim.scale = new Vector3(length);
            boneprim.type = DebugRendererPrimitiveType.Bone;
            boneprim.colour = colour.ToVector4();
            boneprim.DrawForThisNumberOfFrames(numFramesToRender);

            primitivesRenderList.AddLast(boneprim);
        }

        static public void AddBone(Matrix bone, float length, Color colour)
        {
            AddBone(bone, length, colour ,1);
        }

        static public void AddBone(Matrix bone, float length)
        {
            AddBone(bone, length, Color.White ,1);
        }

        static public void AddBonePermanently(Matrix bone, float length, Color colour)
        {
            AddBone(bone, length, colour, DebugRendererPrimitive.PermanentDummyValue);
        }


        /// <summary>
        /// Draws only the bone's forward direction, as a single line. XNA's Forward is the matrix's
        /// negated third row, so an identity bone with length 2 gives a line from the origin to (0,
        /// 0, -2).
        /// </summary>
        static public void AddBoneSingleLine(Matrix bone, float length, Color colour, int numFramesToRender)
        {
            Vector3 startPos = bone.Translation;
            Vector3 end = startPos + bone.Forward * length;

            AddLine(startPos, end,  colour, numFramesToRender);
        }

        static public void AddBoneSingleLine(Matrix bone, float length, Color colour)
        {
            AddBoneSingleLine(bone, length, colour, 1);
        }

        static public void AddBoneSingleLine(Matrix bone, float length)
        {
            AddBoneSingleLine(bone, length, Color.White, 1);
        }

        static public void AddBoneSingleLinePermanently(Matrix bone, float length, Color colour)
        {
            AddBoneSingleLine(bone, length, colour, DebugRendererPrimitive.PermanentDummyValue);
        }


        static public void AddSphere(Vector3 centre, float diameter, Color colour, int numFramesToRender)
        {
            DebugRendererPrimitive sphere = new DebugRendererPrimitive(numFramesToRender);

            sphere.positionAndRotation = Matrix.CreateTranslation(centre);
            sphere.scale = new Vector3(diameter);
            sphere.type = DebugRendererPrimitiveType.Sphere;
            sphere.colour = colour.ToVector4();

            primitivesRenderList.AddLast(sphere);
        }

        static public void AddSphere(Vector3 centre, float diameter, Color colour)
        {
            AddSphere(centre, diameter, colour, 1);
        }

        static public void AddSphere(Vector3 centre, float diameter)
        { 
            AddSphere(centre, diameter, Color.White, 1);
        }

        /// <summary>
        /// Places a white sphere of size 0.3 on the y = 0 plane, positioned by x and z only, and
        /// passes the permanent frame value.
        /// </summary>
        static public void AddSpherePermanently(float xx, float zz)
        {
            AddSphere( new Vector3(xx, 0, zz  ), 0.3f  , Color.White , DebugRendererPrimitive.PermanentDummyValue);
        }

        static public void AddSpherePermanently(Vector3 centre, float diameter, Color colour)
        {
            AddSphere(centre, diameter, colour , DebugRendererPrimitive.PermanentDummyValue);
        }


        /// <summary>
        /// Adds three separate primitives: a sphere at each end and a tube between them, all with
        /// the same colour and frame count. Both spheres use the diameter that also sets the tube's
        /// thickness.
        /// </summary>
        static public void AddCapsule(Vector3 point1, Vector3 point2, float diameter, Color colour, int numFramesToRender)
        {
            AddSphere(point1, diameter, colour, numFramesToRender);
            AddSphere(point2, diameter, colour, numFramesToRender);

            DebugRendererPrimitive tube = new DebugRendererPrimitive(numFramesToRender);

            tube.positionAndRotation = RotateAndScaleZOnto(point1, point2);
            tube.scale = new Vector3(diameter , diameter , 1.0f);
            tube.type = DebugRendererPrimitiveType.CapsuleTube;
            tube.colour = colour.ToVector4();

            primitivesRenderList.AddLast(tube);
        }

        static public void AddCapsule(Vector3 point1, Vector3 point2, float diameter, Color colour)
        {
            AddCapsule(point1, point2, diameter, colour, 1);
        }

        static public void AddCapsule(Vector3 point1, Vector3 point2, float diameter)
        {
            AddCapsule(point1, point2, diameter, Color.White, 1);
        }

        static public void AddCapsulePermanently(Vector3 point1, Vector3 point2, float diameter, Color colour)
        {
            AddCapsule(point1, point2, diameter, colour, DebugRendererPrimitive.PermanentDummyValue);
        }


        static public void AddCircle(Vector3 centre, float diameter, Color colour, int numFramesToRender)
        {
            DebugRendererPrimitive circle = new DebugRendererPrimitive();
			
            circle.positionAndRotation = Matrix.CreateTranslation(centre);

            circle.scale = new Vector3(diameter);
            circle.type = DebugRendererPrimitiveType.Circle;
            circle.colour = colour.ToVector4();
            circle.DrawForThisNumberOfFrames(numFramesToRender);

            primitivesRenderList.AddLast(circle);
        }

        static public void AddCircle(Vector3 centre, float diameter, Color colour)
        {
            AddCircle(centre, diameter, colour, 1);
        }

        static public void AddCircle(Vector3 centre, float diameter)
        {
            AddCircle(centre, diameter, Color.White,1);
        }

        static public void AddCirclePermanently(Vector3 centre, float diameter, Color colour)
        {
            AddCircle(centre, diameter, colour, DebugRendererPrimitive.PermanentDummyValue);
        }


        /// <summary>
        /// width_xz becomes a uniform scale, so the plane stays square whatever orientation is
        /// given.
        /// </summary>
        static public void AddPlane(Vector3 centre, Matrix orientation, float width_xz, Color colour , int numFramesToRender)
        {
            // orientation is a struct copy, so writing its Translation leaves the caller's matrix
            // alone. Any translation it held is replaced by centre, while its rotation and any
            // scale are kept.
            orientation.Translation = centre;

            DebugRendererPrimitive plane = new DebugRendererPrimitive(numFramesToRender);

            plane.positionAndRotation = orientation;
            plane.scale = new Vector3(width_xz);
            plane.type = DebugRendererPrimitiveType.Plane;
            plane.colour = colour.ToVector4();

            primitivesRenderList.AddLast(plane);
        }

        static public void AddPlane(Vector3 centre, Matrix orientation, float width_xz, Color colour)
        {
            AddPlane(centre, orientation, width_xz, colour, 1);
        }

        static public void AddPlane(Vector3 centre, Matrix orientation, float width_xz)
        {
            AddPlane(centre, orientation, width_xz, Color.White, 1);
        }

        static public void AddPlanePermanently(Vector3 centre, Matrix orientation, float width_xz, Color colour)
        {
            AddPlane(centre, orientation, width_xz, colour, DebugRendererPrimitive.PermanentDummyValue);
        }


        /// <summary>
        /// No rotation is applied, so this plane keeps the plane geometry's own orientation. Only
        /// its centre and width are set.
        /// </summary>
        static public void AddPlaneXZ(Vector3 centre, float widthSquare, Color colour , int numFramesToRender)
        {
            DebugRendererPrimitive plane = new DebugRendererPrimitive(numFramesToRender);

            plane.positionAndRotation = Matrix.CreateTranslation(centre);
            plane.scale = new Vector3(widthSquare);
            plane.type = DebugRendererPrimitiveType.Plane;
            plane.colour = colour.ToVector4();

            primitivesRenderList.AddLast(plane);
        }

        static public void AddPlaneXZ(Vector3 centre, float widthSquare, Color colour)
        {
            AddPlaneXZ(centre, widthSquare, colour ,1);
        }
        
        static public void AddPlaneXZ(Vector3 centre, float widthSquare)
        {
            AddPlaneXZ(centre, widthSquare,Color.White,1 );
        }

        static public void AddPlaneXZPermanently(Vector3 centre, float widthSquare, Color colour)
        {
            AddPlaneXZ(centre, widthSquare, colour, DebugRendererPrimitive.PermanentDummyValue);
        }


        static public void AddPlaneXY(Vector3 centre, float widthSquare, Color colour, int numFramesToRender)
        {
            // A rotation of +90 degrees about X sends local Y to Z and local Z to -Y, so a plane
            // lying in XZ is turned into XY. The translation is written afterwards, so it is not
            // rotated.
            Matrix ori = Matrix.CreateRotationX(MathHelper.PiOver2);
            ori.Translation = centre;

            DebugRendererPrimitive plane = new DebugRendererPrimitive(numFramesToRender);

            plane.positionAndRotation = ori;
            plane.scale = new Vector3(widthSquare);
            plane.type = DebugRendererPrimitiveType.Plane;
            plane.colour = colour.ToVector4();

            primitivesRenderList.AddLast(plane);
        }

         static public void AddPlaneXY(Vector3 centre, float widthSquare, Color colour)
         {
            AddPlaneXY(centre, widthSquare, colour, 1);
        }

         static public void AddPlaneXY(Vector3 centre, float widthSquare)
         {
            AddPlaneXY(centre, widthSquare, Color.White, 1);
        }

        static public void AddPlaneXYPermanently(Vector3 centre, float widthSquare, Color colour)
        {
            AddPlaneXY(centre, widthSquare, colour, DebugRendererPrimitive.PermanentDummyValue);
        }


        static public void AddPlaneZY(Vector3 centre, float widthSquare, Color colour, int numFramesToRender)
        {
            // A rotation of +90 degrees about Z sends local X to Y and leaves Z alone, so a plane
            // lying in XZ becomes one in YZ.
            Matrix ori = Matrix.CreateRotationZ(MathHelper.PiOver2);
            ori.Translation = centre;

            DebugRendererPrimitive plane = new DebugRendererPrimitive(numFramesToRender);

            plane.positionAndRotation = ori;
            plane.scale = new Vector3(widthSquare);
            plane.type = DebugRendererPrimitiveType.Plane;
            plane.colour = colour.ToVector4();

            primitivesRenderList.AddLast(plane);
        }

        static public void AddPlaneZY(Vector3 centre, float widthSquare, Color colour)
         {
            AddPlaneZY(centre, widthSquare, colour, 1);
        }

         static public void AddPlaneZY(Vector3 centre, float widthSquare)
         {
            AddPlaneZY(centre, widthSquare, Color.White, 1);
        }

        static public void AddPlaneZYPermanently(Vector3 centre, float widthSquare, Color colour)
        {
            AddPlaneZY(centre, widthSquare, colour, DebugRendererPrimitive.PermanentDummyValue);
        }


        static public void AddBox(Vector3 centre, Matrix orientation, Vector3 dimensionsXYZ, Color colour, int numFramesToRender)
        {
            // As in AddPlane, centre overwrites the copy's translation. dimensionsXYZ is kept per
            // axis and applied in the box's local frame before rotation in DrawBoxPrimitive.
            orientation.Translation = centre;

            DebugRendererPrimitive box = new DebugRendererPrimitive();

            box.positionAndRotation = orientation;
            box.scale = dimensionsXYZ;
            box.type = DebugRendererPrimitiveType.Box;
            box.colour = colour.ToVector4();
            box.DrawForThisNumberOfFrames(numFramesToRender);

            primitivesRenderList.AddLast(box);
        }

        static public void AddBox(Vector3 centre, Matrix orientation, Vector3 dimensionsXYZ, Color colour)
        {
            AddBox(centre, orientation, dimensionsXYZ, colour , 1);
        }

        /// <summary>
        /// A single float gives a cube with that scale on all three axes.
        /// </summary>
        static public void AddBox(Vector3 centre, Matrix orientation, float dimensionsXYZ, Color colour)
        {
            AddBox(centre, orientation, new Vector3( dimensionsXYZ), colour, 1);
        }

        static public void AddBox(Vector3 centre, Matrix orientation, Vector3 dimensionsXYZ)
        {
            AddBox(centre, orientation, dimensionsXYZ, Color.White , 1);
        }

         static public void AddBoxPermanently(Vector3 centre, Matrix orientation, Vector3 dimensionsXYZ, Color colour)
        {
            AddBox(centre, orientation, dimensionsXYZ, colour, DebugRendererPrimitive.PermanentDummyValue);
        }


        /// <summary>
        /// An identity orientation keeps the box edges on the world axes.
        /// </summary>
        static public void AddBoxAxisAligned(Vector3 centre, Vector3 dimensionsXYZ, Color colour, int numFramesToRender)
        {
            AddBox(centre, Matrix.Identity, dimensionsXYZ, colour, numFramesToRender);
        }

        static public void AddBoxAxisAligned(Vector3 centre, Vector3 dimensionsXYZ, Color colour)
        {
            AddBox(centre, Matrix.Identity , dimensionsXYZ, colour , 1);
        }

        static public void AddBoxAxisAligned(Vector3 centre, float dimensionsXYZ, Color colour)
        {
            AddBox(centre, Matrix.Identity, new Vector3(dimensionsXYZ), colour, 1);
        }

        static public void AddBoxAxisAligned(Vector3 centre, Vector3 dimensionsXYZ)
        {
            AddBoxAxisAligned(centre, dimensionsXYZ, Color.White , 1 );
        }

        static public void AddBoxAxisAlignedPermanently(Vector3 centre, Vector3 dimensionsXYZ, Color colour)
        {
            AddBoxAxisAligned(centre, dimensionsXYZ, colour, DebugRendererPrimitive.PermanentDummyValue);
        }


        static public void AddAxes(Matrix orientation, Vector3 dimensionsXYZ, int numFramesToRender)
        {
            // Draw axes lines Red = X, Green = Y , Blue = Z
            Vector3 pos = orientation.Translation;

            // Right, Up and Backward are the matrix's first, second and third rows, used
            // unnormalised, so any scale in orientation multiplies the arrow lengths. A zero
            // component in dimensionsXYZ gives a zero-length arrow, which RotateAndScaleZOnto
            // collapses.
            Vector3 X = pos + orientation.Right * dimensionsXYZ.X;
            Vector3 Y = pos + orientation.Up * dimensionsXYZ.Y;
            Vector3 Z = pos + orientation.Backward * dimensionsXYZ.Z;

            AddArrow(pos, X, Color.Red, numFramesToRender);
            AddArrow(pos, Y, Color.Green, numFramesToRender);
            AddArrow(pos, Z, Color.Blue, numFramesToRender);
        }

        static public void AddAxes(Matrix orientation, Vector3 dimensionsXYZ)
        {
            AddAxes(orientation, dimensionsXYZ , 1 );
        }

        static public void AddAxes(Matrix orientation)
        {
            AddAxes(orientation, Vector3.One  , 1 );
        }

        static public void AddAxesPermanently(Matrix orientation, Vector3 dimensionsXYZ)
        {
            AddAxes(orientation, dimensionsXYZ, DebugRendererPrimitive.PermanentDummyValue);
        }


        /// <summary>
        /// Draws the same three axis arrows as the overload above, but all share one colour, so the
        /// axes can only be told apart by their direction.
        /// </summary>
        static public void AddAxes(Matrix orientation, Vector3 dimensionsXYZ, Color colour, int numFramesToRender)
        {
            Vector3 pos = orientation.Translation;

            Vector3 X = pos + orientation.Right * dimensionsXYZ.X;
            Vector3 Y = pos + orientation.Up * dimensionsXYZ.Y;
            Vector3 Z = pos + orientation.Backward * dimensionsXYZ.Z;

            AddArrow(pos, X, colour, numFramesToRender);
            AddArrow(pos, Y, colour, numFramesToRender);
            AddArrow(pos, Z, colour, numFramesToRender);
        }

        static public void AddAxes(Matrix orientation, Vector3 dimensionsXYZ, Color colour)
        {
            AddAxes(orientation, dimensionsXYZ , colour, 1);
        }

        static public void AddAxes(Matrix orientation, Color colour)
        {
            AddAxes(orientation, Vector3.One, colour, 1);
        }

        static public void AddAxesPermanently(Matrix orientation, Vector3 dimensionsXYZ, Color colour)
        {
            AddAxes(orientation, dimensionsXYZ , colour , DebugRendererPrimitive.PermanentDummyValue);
        }

        static public void AddFrustum(Matrix viewProjectionMatrix, Color colour, int numFramesToRender)
        {
            BoundingFrustum frustum = new BoundingFrustum(viewProjectionMatrix);

            // XNA's GetCorners returns the four near-plane corners at indices 0 to 3 and the four
            // far-plane corners at 4 to 7, in matching order. Passing a camera's view times
            // projection outlines what that camera sees.
            Vector3[] corners = frustum.GetCorners();

            // The near rectangle, drawn corner to corner around the loop.
            AddLine(corners[0], corners[1], colour, numFramesToRender);
            AddLine(corners[1], corners[2], colour, numFramesToRender);
            AddLine(corners[2], corners[3], colour, numFramesToRender);
            AddLine(corners[3], corners[0], colour, numFramesToRender);

            // The far rectangle, in the same corner order.
            AddLine(corners[4], corners[5], colour, numFramesToRender);
            AddLine(corners[5], corners[6], colour, numFramesToRender);
            AddLine(corners[6], corners[7], colour, numFramesToRender);
            AddLine(corners[7], corners[4], colour, numFramesToRender);

            // The four edges join each near corner i to its matching far corner i + 4.
            AddLine(corners[0], corners[4], colour, numFramesToRender);
            AddLine(corners[1], corners[5], colour, numFramesToRender);
            AddLine(corners[2], corners[6], colour, numFramesToRender);
            AddLine(corners[3], corners[7], colour, numFramesToRender);
        }

        static public void AddFrustum(Matrix viewProjectionMatrix, Color colour)
        {
            AddFrustum(viewProjectionMatrix, colour, 1);
        }

        static public void AddFrustum(Matrix viewProjectionMatrix)
        {
            // Defaults to cyan rather than white, unlike the other shapes.
            AddFrustum(viewProjectionMatrix, Color.Cyan, 1);
        }

        static public void AddFrustumPermanently(Matrix viewProjectionMatrix, Color colour)
        {
            AddFrustum(viewProjectionMatrix, colour, DebugRendererPrimitive.PermanentDummyValue);
        }


        //----------------------------------------------
        //  Utility Functions
        //----------------------------------------------

        static private Matrix RotateAndScaleZOnto(Vector3 fromPos, Vector3 toPos)
        {
            //  Rotate a cube to point from position a to pos b
            Vector3 dirVec = fromPos - toPos;
            // dirVec points from toPos back to fromPos. CreateWorld stores the normalised forward
            // as the matrix's Forward, so its Backward (local +Z) points from fromPos toward
            // toPos. The Z scale by length then puts local (0, 0, 1) exactly on toPos. For
            // example, (0,0,0) to (3,0,4) gives dirVec (-3,0,-4), length 5 and up (0,1,0); (0,0,1)
            // becomes (0,0,5), then 5 × (0.6, 0, 0.8) = (3, 0, 4).
            float length = dirVec.Length();

            // Coincident endpoints return a matrix that scales everything to zero, so the shape
            // collapses to a point at the world origin instead of handing CreateWorld a zero
            // forward vector.
            if( length <= float.Epsilon )
            {
                return Matrix.CreateScale(0, 0, 0);
            }

            //  Create the orientation matrix
            Vector3 up = new Vector3(0, 1, 0);
           
            // When the direction is close to the Y axis, the default up would be parallel to
            // forward and CreateWorld could not build a basis.
            if ( (System.Math.Abs(dirVec.X) < 0.0001f && System.Math.Abs(dirVec.Z) < 0.0001f ) )
            {
                // For example, dirVec (0, -5, 0) switches up to +X, which is perpendicular to it.
                up = new Vector3(1, 0, 0);
            }
           
            
            // A direction close to the Z or the X axis takes (1,1,1) as its up instead.
            if ((System.Math.Abs(dirVec.Y) < 0.0001f && System.Math.Abs(dirVec.X) < 0.0001f ))
            {
                up = new Vector3(1, 1, 1);
            }
            // The checks run in order, and a later match overwrites an earlier one. A direction
            // with every component below 0.0001 but a length above float.Epsilon passes all three
            // checks and ends with (1, 1, 1).
            if ((System.Math.Abs(dirVec.Y) < 0.0001f && System.Math.Abs(dirVec.Z) < 0.0001f ))
            {
                up = new Vector3(1, 1, 1);
            }
            

            // The length scale is applied before CreateWorld's rotation, so it stretches only the
            // local Z axis and is not skewed by the orientation.
            return Matrix.CreateScale(1, 1, length) * Matrix.CreateWorld(fromPos, dirVec, up);
        }

	}
}
