using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LanmeLin{
    /// <summary>
    /// This static class holds all the XNA primitive geometry for the primitives in the DebugRenderer.
    /// This is done so that it's pre-calculated and just used to render in app.
    /// </summary>
    public class DebugRendererPrimitiveGeometry{
        #region variables

        /// <summary>
        /// Shared by every shape; each slot records an offset into this single buffer.
        /// </summary>
        private static VertexBuffer vb = null;
        private static VertexDeclaration vdcl = null;

        /// <summary>
        /// Running vertex offset; it is never reset, so calling CreatePrimtives twice would give
        /// offsets past the end of the rebuilt buffer.
        /// </summary>
        private static int vertsUsedSoFar = 0;

        /// <summary>
        /// X is the start vertex and Y the line count, indexed by the shape enum value.
        /// </summary>
        private static List<Point> PrimitveGeometry_StartIndexAndPrimitiveCount;

        #endregion

        #region methods

        static DebugRendererPrimitiveGeometry(){
            // Ten slots are reserved and only eight are filled; unfilled slots stay (0, 0) and are
            // skipped when drawn.
            int numberOfShapeSlots = 10;
            PrimitveGeometry_StartIndexAndPrimitiveCount = new List<Point>(numberOfShapeSlots);
            //Add shapes to list of verts
            for (int i = 0; i < numberOfShapeSlots; i++){
                PrimitveGeometry_StartIndexAndPrimitiveCount.Add(new Point(0, 0));
            }
        }

        /// <summary>
        /// This function creates all the vertices for the types of debug primitives currently supported.
        /// In DebugRendererPrimitive ulinked enum list.
        /// It's up to the user to make sure this is called once (i.e. put it in your initialisation phase)
        /// </summary>
        public static void CreatePrimtives(GraphicsDevice device){
            // Shapes must be added in the same order in which they are registered, because each
            // slot offset is taken from vertsUsedSoFar at creation time.
            LinkedList<LinkedList<VertexPositionColor>> BuildVB_PrimitiveVertices = new LinkedList<LinkedList<VertexPositionColor>>();

            #region box/rect/bone

            BuildVB_PrimitiveVertices.AddLast(CreateBonePrimtive(device));

            #endregion

            #region plane: thin boxshape

            BuildVB_PrimitiveVertices.AddLast(CreatePlanePrimtive(device));

            #endregion

            #region circle: thin spheres shape

            BuildVB_PrimitiveVertices.AddLast(CreateCircleShape(device));

            #endregion

            #region sphere

            BuildVB_PrimitiveVertices.AddLast(CreateSphereShape(device));

            #endregion

            #region line

            BuildVB_PrimitiveVertices.AddLast(CreateLineShape(device));

            #endregion

            #region arrow (need three lines)

            BuildVB_PrimitiveVertices.AddLast(CreateArrowShape(device));

            #endregion

            #region capsule (just a middleman for classification)

            BuildVB_PrimitiveVertices.AddLast(CreateTubeForCapsuleShape(device));

            #endregion

            #region box

            BuildVB_PrimitiveVertices.AddLast(CreateBoxPrimitive(device));

            #endregion

            // The buffer is packed in list order, which matches the offsets recorded while each
            // shape was created.
            BuildMegaVertexBuffer(device, BuildVB_PrimitiveVertices);
        }

        #region global vertex buffer and vertex declarations, used for rendering all types of shapes

        /// <summary>
        /// Packs the vertices of all primitives into one vertex buffer and creates the vertex declaration.
        /// </summary>
        private static void BuildMegaVertexBuffer(GraphicsDevice device, LinkedList<LinkedList<VertexPositionColor>> buildVB_PrimitiveVertices){
            int NumberOfVerts = 0;
            foreach (LinkedList<VertexPositionColor> primitve in buildVB_PrimitiveVertices){
                NumberOfVerts += primitve.Count;
            }
            VertexPositionColor[] vpc = new VertexPositionColor[NumberOfVerts];

            int vertexOffset = 0;
            foreach (LinkedList<VertexPositionColor> primitve in buildVB_PrimitiveVertices){
                // Copying each list at its running offset reproduces the offsets recorded by
                // BuildListOfShapePrimitives; e.g. bone 24 verts at 0, plane starts at 24.
                primitve.CopyTo(vpc, vertexOffset);
                vertexOffset += primitve.Count;
            }
            vb = new VertexBuffer(device, typeof (VertexPositionColor), vpc.Length, BufferUsage.None);
            vdcl = new VertexDeclaration(device, VertexPositionColor.VertexElements);
            vb.SetData(vpc);
        }

        /// <summary>
        /// Records where the shape's vertices start in the vertex buffer and how many lines it has.
        /// </summary>
        private static void BuildListOfShapePrimitives(DebugRendererPrimitiveType shape,
            LinkedList<VertexPositionColor> listOfLines){
            //the constructor has fully set the list so it won't add anymore. we are using the assignment operator
            //to update the correct vertex buffer i.e. first to be constructed is the bone, and it is placed first
            //in the list.
            PrimitveGeometry_StartIndexAndPrimitiveCount[(int) shape] = new Point(vertsUsedSoFar, listOfLines.Count/2);
            //maintains the vertex to the index in the buffer 
            vertsUsedSoFar += listOfLines.Count;
        }

        #endregion

        #region create each individual primitve

        private static LinkedList<VertexPositionColor> CreateBonePrimtive(GraphicsDevice device){
            LinkedList<VertexPositionColor> vertices = new LinkedList<VertexPositionColor>();
            //the lenght of the shape (1), up setting to -1 otherwise bone's props are back evaluated
            //i.e. +1 is set but +-1 is expected
            float NEGATIVE_LENGTH = -0.2f;
            //cube size...to spread it out a bit
            float The_SIZE = 0.04f;

            VertexPositionColor a =
                new VertexPositionColor(new Vector3(0, 0, 0), Color.Green);
            VertexPositionColor b =
                new VertexPositionColor(new Vector3(0, 0, -1), Color.Green);
            //the four corners around the bone, set back by NEGATIVE_LENGTH
            VertexPositionColor x1 =
                new VertexPositionColor(new Vector3(The_SIZE, The_SIZE, NEGATIVE_LENGTH), Color.Green);
            VertexPositionColor x2 =
                new VertexPositionColor(new Vector3(The_SIZE, -The_SIZE, NEGATIVE_LENGTH), Color.Green);
            VertexPositionColor x3 =
                new VertexPositionColor(new Vector3(-The_SIZE, -The_SIZE, NEGATIVE_LENGTH), Color.Green);
            VertexPositionColor x4 =
                new VertexPositionColor(new Vector3(-The_SIZE, The_SIZE, NEGATIVE_LENGTH), Color.Green);

            //creates a box-triangle, but with invisible sides, so creates a box with no faces
            vertices.AddLast(a);
            vertices.AddLast(x1);

            vertices.AddLast(a);
            vertices.AddLast(x2);

            vertices.AddLast(a);
            vertices.AddLast(x3);

            vertices.AddLast(a);
            vertices.AddLast(x4);

            vertices.AddLast(x1);
            vertices.AddLast(b);

            vertices.AddLast(x2);
            vertices.AddLast(b);

            vertices.AddLast(x3);
            vertices.AddLast(b);

            vertices.AddLast(x4);
            vertices.AddLast(b);

            vertices.AddLast(x1);
            vertices.AddLast(x2);

            vertices.AddLast(x2);
            vertices.AddLast(x3);

            vertices.AddLast(x3);
            vertices.AddLast(x4);

            vertices.AddLast(x4);
            vertices.AddLast(x1);


            BuildListOfShapePrimitives(DebugRendererPrimitiveType.Bone, vertices);
            return vertices;
        }

        private static LinkedList<VertexPositionColor> CreatePlanePrimtive(GraphicsDevice device){
            LinkedList<VertexPositionColor> vertices = new LinkedList<VertexPositionColor>();

            //Adjust density of the grid
            int Density = 20;
            if (Density <= 0) Density = 1;

            //draws thin lines on the medial plane of the closed shape
            float StepSize = 1f/Density;

            //length of side
            float size = 0.5f;

            //one line that rents the plane in two
            for (int i = 0; i <= Density; i++){
                VertexPositionColor vpc1 = new VertexPositionColor(new Vector3(-size, 0, -size + i*StepSize),
                    Color.Green);
                VertexPositionColor vpc2 = new VertexPositionColor(new Vector3(size, 0, -size + i*StepSize),
                    Color.Green);
                VertexPositionColor vpc3 = new VertexPositionColor(new Vector3(-size + i*StepSize, 0, -size),
                    Color.Green);
                VertexPositionColor vpc4 = new VertexPositionColor(new Vector3(-size + i*StepSize, 0, size),
                    Color.Green);
                vertices.AddLast(vpc1);
                vertices.AddLast(vpc2);
                vertices.AddLast(vpc3);
                vertices.AddLast(vpc4);
            }

            //Set Vertices in Buffer
            BuildListOfShapePrimitives(DebugRendererPrimitiveType.Plane, vertices);
            return vertices;
        }

        private static LinkedList<VertexPositionColor> CreateCircleShape(GraphicsDevice device){
            Color vertexColour = Color.Green;

            LinkedList<VertexPositionColor> vertices = new LinkedList<VertexPositionColor>();

            //Adjust quality of circle
            int Density = 25;
            if (Density <= 0) Density = 1;

            float StepSize = MathHelper.TwoPi/Density;

            VertexPositionColor vpc1, vpc2;

            //make a circle from a bunch of lines
            float radius = 0.5f;
            // The loop runs Density+1 times, so the final segment repeats the first; 25 gives 26
            // lines.
            for (int i = 0; i <= Density; i++){
                float Angle = i*StepSize;
                float NextAngle = (i + 1)*StepSize;
                vpc1 = new VertexPositionColor(
                    new Vector3((float) Math.Cos(Angle)*radius, 0, (float) Math.Sin(Angle)*radius), vertexColour);
                vpc2 = new VertexPositionColor(
                    new Vector3((float) Math.Cos(NextAngle)*radius, 0, (float) Math.Sin(NextAngle)*radius), vertexColour);
                vertices.AddLast(vpc1);
                vertices.AddLast(vpc2);
            }

            //Set Vertices in Buffer
            BuildListOfShapePrimitives(DebugRendererPrimitiveType.Circle, vertices);

            return vertices;
        }

        private static LinkedList<VertexPositionColor> CreateSphereShape(GraphicsDevice device){
            Color vertexColour = Color.Green;

            LinkedList<VertexPositionColor> vertices = new LinkedList<VertexPositionColor>();


            //Adjust quality of circle
            int Density = 20;
            if (Density <= 0) Density = 1;

            float StepSize = MathHelper.TwoPi/Density;

            VertexPositionColor vpc1, vpc2;
            Matrix rot;

            #region sphere points

            //number of individual circles, on which one rotates and one stays still
            int YawSize = 0;
            //times this number by stepangle(size) of each circle to get total angular coverage (in this case a pi * 2) radians
            int Yaw = 4;
            for (int i = 0; i < Yaw; i++){
                // Dividing Pi rather than TwoPi into four steps gives rings 45 degrees apart; a
                // full turn would draw each ring twice.
                float angle = i*MathHelper.Pi/Yaw;

                float radius = 0.5f;
                //rots about some axis on that rotation is a goal, rotation defined by the yaw (thats what we want ha)
                if (YawSize == 0){
                    rot = Matrix.CreateRotationZ(angle);
                } else{
                    rot = Matrix.CreateRotationX(angle);
                }

                for (int j = 0; j <= Density; j++){
                    float Angle1 = j*StepSize;
                    float Angle2 = (j + 1)*StepSize;
                    vpc1 = new VertexPositionColor(
                        new Vector3((float) Math.Cos(Angle1)*radius, 0, (float) Math.Sin(Angle1)*radius), vertexColour);
                    vpc2 = new VertexPositionColor(
                        new Vector3((float) Math.Cos(Angle2)*radius, 0, (float) Math.Sin(Angle2)*radius), vertexColour);

                    //rotate each independantly
                    vpc1.Position = Vector3.Transform(vpc1.Position, rot);
                    vpc2.Position = Vector3.Transform(vpc2.Position, rot);

                    vertices.AddLast(vpc1);
                    vertices.AddLast(vpc2);
                }
            }

            #endregion

            #region we need to -revert- 3d cylinder to 2d ring...to dance....for.....victory

            float ZSection = 0;

            int iMax = 8;
            for (int i = 0; i < iMax; i++){
                //each section is from +- 1, so multiply by 1/iMax (double it as it should be 2)
                //for an arbitary orientation (x rot)
                float theta = i*1f/iMax;
                // Theta runs 0 to 7/8, so the angle goes from -Pi/2 upward; cos gives the ring
                // radius and sin its height, both scaled to a radius of 0.5.
                ZSection = (float) Math.Cos((theta*2 - 1)*MathHelper.PiOver2)/2f;
                float ZSection2 = (float) Math.Sin((theta*2 - 1)*MathHelper.PiOver2)/2f;

                for (int j = 0; j <= Density; j++){
                    float Angle1 = j*StepSize;
                    float Angle2 = (j + 1)*StepSize;
                    vpc1 =
                        new VertexPositionColor(
                            new Vector3((float) Math.Cos(Angle1)*ZSection, (float) Math.Sin(Angle1)*ZSection,
                                ZSection2), vertexColour);
                    vpc2 = new VertexPositionColor(
                        new Vector3((float) Math.Cos(Angle2)*ZSection, (float) Math.Sin(Angle2)*ZSection,
                            ZSection2), vertexColour);

                    vertices.AddLast(vpc1);
                    vertices.AddLast(vpc2);
                }
            }

            #endregion

            BuildListOfShapePrimitives(DebugRendererPrimitiveType.Sphere, vertices);
            return vertices;
        }

        private static LinkedList<VertexPositionColor> CreateLineShape(GraphicsDevice device){
            Color vertexColour = Color.Green;
            LinkedList<VertexPositionColor> vertices = new LinkedList<VertexPositionColor>();
            Vector3 a = new Vector3(0, 0, 0);
            Vector3 b = new Vector3(0, 0, 1);

            VertexPositionColor vpc1 = new VertexPositionColor(a, vertexColour);
            VertexPositionColor vpc2 = new VertexPositionColor(b, vertexColour);

            vertices.AddLast(vpc1);
            vertices.AddLast(vpc2);

            BuildListOfShapePrimitives(DebugRendererPrimitiveType.Line, vertices);

            return vertices;
        }

        private static LinkedList<VertexPositionColor> CreateArrowShape(GraphicsDevice device){
            Color vertexColour = Color.Green;
            LinkedList<VertexPositionColor> vertices = new LinkedList<VertexPositionColor>();

            //Adjust quality of circle
            int Density = 25;
            if (Density <= 0) Density = 1;

            float StepSize = MathHelper.TwoPi/Density;

            VertexPositionColor vpc1, vpc2;

            //make a circle from a bunch of lines
            float radius = 0.1f;
            //radius / 2.5f...radius denotes the plane on which the arrow head circle line is situated....its also so like that shape is visible
            float radius2 = radius/2.5f;
            //its not technically meant to be Position-1, but use z axis instead so it is accurate with the shape
            float headRingZ = 1 - radius;
            //initialise zero to one line
            vpc1 = new VertexPositionColor(new Vector3(0, 0, 0), vertexColour);
            vpc2 = new VertexPositionColor(new Vector3(0, 0, 1), vertexColour);
            //first line
            vertices.AddLast(vpc1);
            vertices.AddLast(vpc2);
            //lines for circle
            for (int i = 0; i <= Density; i++){
                float Angle = i*StepSize;
                float NextAngle = (i + 1)*StepSize;
                vpc1 = new VertexPositionColor(
                    new Vector3((float) Math.Cos(Angle)*radius2, (float) Math.Sin(Angle)*radius2, headRingZ),
                    vertexColour);
                vpc2 = new VertexPositionColor(
                    new Vector3((float) Math.Cos(NextAngle)*radius2, (float) Math.Sin(NextAngle)*radius2,
                        headRingZ), vertexColour);
                vertices.AddLast(vpc1);
                vertices.AddLast(vpc2);
            }
            // Each ring point joins the tip at (0,0,1), forming the cone of the arrow head.
            for (int i = 0; i <= Density; i++){
                float Angle = i*StepSize;
                vpc1 = new VertexPositionColor(
                    new Vector3((float) Math.Cos(Angle)*radius2, (float) Math.Sin(Angle)*radius2, headRingZ),
                    vertexColour);
                vpc2 = new VertexPositionColor(new Vector3(0, 0, 1), vertexColour);
                vertices.AddLast(vpc1);
                vertices.AddLast(vpc2);
            }

            //Set Vertices in Buffer
            BuildListOfShapePrimitives(DebugRendererPrimitiveType.Arrow, vertices);

            return vertices;
        }

        private static LinkedList<VertexPositionColor> CreateTubeForCapsuleShape(GraphicsDevice device){
            Color vertexColour = Color.Green;

            LinkedList<VertexPositionColor> vertices = new LinkedList<VertexPositionColor>();

            //Adjust quality of circle
            int Density = 13;
            if (Density <= 0) Density = 1;

            float StepSize = MathHelper.TwoPi/Density;

            VertexPositionColor vpc1, vpc2;

            #region for each step in 2pi, create a line that goes from (pos, pos, 0) to (pos, pos, 1)

            float radius = 0.5f;
            // With Density+1 steps the last line repeats the first at angle 2Pi; 13 gives 14
            // lines.
            for (int i = 0; i <= Density; i++){
                float Angle = i*StepSize;

                vpc1 = new VertexPositionColor(
                    new Vector3((float) Math.Cos(Angle)*radius, (float) Math.Sin(Angle)*radius, 0), vertexColour);
                vpc2 = new VertexPositionColor(
                    new Vector3((float) Math.Cos(Angle)*radius, (float) Math.Sin(Angle)*radius, 1), vertexColour);
                vertices.AddLast(vpc1);
                vertices.AddLast(vpc2);
            }

            #endregion

            BuildListOfShapePrimitives(DebugRendererPrimitiveType.CapsuleTube, vertices);

            return vertices;
        }

        private static LinkedList<VertexPositionColor> CreateBoxPrimitive(GraphicsDevice device){
            Color vertexColour = Color.Green;

            LinkedList<VertexPositionColor> vertices = new LinkedList<VertexPositionColor>();

            //cube size...to spread it out a bit
            float The_SIZE = 0.5f;

            //which ever one i refer to should be technically 0, but to be sure add them in (divide place space among six pts)
            Vector3 zfront =
                new Vector3(0*The_SIZE - The_SIZE, 0*The_SIZE + The_SIZE, 0*The_SIZE - The_SIZE);
            //x+ie x + some offset to then change the length of the box
            Vector3 xfront =
                new Vector3(0*The_SIZE + The_SIZE, 0*The_SIZE + The_SIZE, 0*The_SIZE - The_SIZE);
            Vector3 xfront1 =
                new Vector3(0*The_SIZE + The_SIZE, 0*The_SIZE - The_SIZE, 0*The_SIZE - The_SIZE);
            Vector3 yfront =
                new Vector3(0*The_SIZE - The_SIZE, 0*The_SIZE - The_SIZE, 0*The_SIZE - The_SIZE);

            //x- ie x - some offset to then change the length of the box
            Vector3 zback =
                new Vector3(0*The_SIZE - The_SIZE, 0*The_SIZE + The_SIZE, 0*The_SIZE + The_SIZE);
            Vector3 xback =
                new Vector3(0*The_SIZE + The_SIZE, 0*The_SIZE + The_SIZE, 0*The_SIZE + The_SIZE);
            Vector3 xback1 =
                new Vector3(0*The_SIZE + The_SIZE, 0*The_SIZE - The_SIZE, 0*The_SIZE + The_SIZE);
            Vector3 yback =
                new Vector3(0*The_SIZE - The_SIZE, 0*The_SIZE - The_SIZE, 0*The_SIZE + The_SIZE);

            //creates a box-triangle, but with invisible sides, so creates a box with no faces
            vertices.AddLast(new VertexPositionColor(zfront, vertexColour));
            vertices.AddLast(new VertexPositionColor(xfront, vertexColour));
            vertices.AddLast(new VertexPositionColor(xfront, vertexColour));
            vertices.AddLast(new VertexPositionColor(xfront1, vertexColour));
            vertices.AddLast(new VertexPositionColor(xfront1, vertexColour));
            vertices.AddLast(new VertexPositionColor(yfront, vertexColour));
            vertices.AddLast(new VertexPositionColor(yfront, vertexColour));
            vertices.AddLast(new VertexPositionColor(zfront, vertexColour));

            vertices.AddLast(new VertexPositionColor(zback, vertexColour));
            vertices.AddLast(new VertexPositionColor(xback, vertexColour));
            vertices.AddLast(new VertexPositionColor(xback, vertexColour));
            vertices.AddLast(new VertexPositionColor(xback1, vertexColour));
            vertices.AddLast(new VertexPositionColor(xback1, vertexColour));
            vertices.AddLast(new VertexPositionColor(yback, vertexColour));
            vertices.AddLast(new VertexPositionColor(yback, vertexColour));
            vertices.AddLast(new VertexPositionColor(zback, vertexColour));

            // These four pairs join the front face at z=-0.5 to the back face at z=+0.5.
            vertices.AddLast(new VertexPositionColor(zfront, vertexColour));
            vertices.AddLast(new VertexPositionColor(zback, vertexColour));

            vertices.AddLast(new VertexPositionColor(xfront, vertexColour));
            vertices.AddLast(new VertexPositionColor(xback, vertexColour));

            vertices.AddLast(new VertexPositionColor(xfront1, vertexColour));
            vertices.AddLast(new VertexPositionColor(xback1, vertexColour));

            vertices.AddLast(new VertexPositionColor(yfront, vertexColour));
            vertices.AddLast(new VertexPositionColor(yback, vertexColour));


            BuildListOfShapePrimitives(DebugRendererPrimitiveType.Box, vertices);

            return vertices;
        }

        #endregion

        public static void SetVertexDeclarationToDevice(GraphicsDevice device){
            // Null until CreatePrimtives has run.
            device.VertexDeclaration = vdcl;
        }

        public static void DrawShapePrimtive(GraphicsDevice device, DebugRendererPrimitiveType shape){
            // Requires CreatePrimtives to have built vb first; the stride must match the
            // VertexPositionColor layout used to fill it.
            device.Vertices[0].SetSource(vb, 0, VertexPositionColor.SizeInBytes);
            //x = start index, y = number of primitives to render
            Point t = PrimitveGeometry_StartIndexAndPrimitiveCount[(int) shape];
            //don't draw primitives which don't exist
            if (t.Y == 0){
                return;
            }
            device.DrawPrimitives(PrimitiveType.LineList, t.X, t.Y);
        }

        #endregion
    }
}
