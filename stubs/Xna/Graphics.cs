// Stand-in for XNA Framework 3.1's Microsoft.Xna.Framework.Graphics namespace and its device,
// which can't be had here. The device draws nothing on a screen: it checks each draw as XNA did
// and records it (primitive type, vertices, the effect's parameter values, depth testing) in Draws.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Graphics{
    public struct Color{
        public byte R, G, B, A;

        public Color(byte r, byte g, byte b){
            R = r;
            G = g;
            B = b;
            A = 255;
        }

        public static Color Red{
            get { return new Color(255, 0, 0); }
        }

        public static Color Green{
            get { return new Color(0, 128, 0); }
        }

        public static Color Blue{
            get { return new Color(0, 0, 255); }
        }

        public static Color Cyan{
            get { return new Color(0, 255, 255); }
        }

        public static Color White{
            get { return new Color(255, 255, 255); }
        }

        public Vector4 ToVector4(){
            return new Vector4(R/255f, G/255f, B/255f, A/255f);
        }
    }

    public interface IGraphicsDeviceService{
        GraphicsDevice GraphicsDevice { get; }
    }

    public enum PrimitiveType{
        LineList = 2,
        TriangleList = 4
    }

    public enum BufferUsage{
        None = 0
    }

    public enum VertexElementUsage{
        Position = 0,
        Color = 10
    }

    public struct VertexElement{
        public short Offset;
        public VertexElementUsage VertexElementUsage;

        /// <summary>
        /// XNA 3.1's VertexElement constructor also takes the stream, format, method and usage
        /// index; this stub keeps only the offset and usage.
        /// </summary>
        public VertexElement(short offset, VertexElementUsage usage){
            Offset = offset;
            VertexElementUsage = usage;
        }
    }

    public struct VertexPositionColor{
        public Vector3 Position;
        public Color Color;

        public const int SizeInBytes = 16;

        public static readonly VertexElement[] VertexElements = {
            new VertexElement(0, VertexElementUsage.Position),
            new VertexElement(12, VertexElementUsage.Color)
        };

        public VertexPositionColor(Vector3 position, Color color){
            Position = position;
            Color = color;
        }
    }

    public class VertexDeclaration{
        internal readonly VertexElement[] elements;

        public VertexDeclaration(GraphicsDevice device, VertexElement[] elements){
            this.elements = elements;
        }
    }

    public class VertexBuffer{
        internal Array data;

        /// <summary>
        /// The device and usage arguments are ignored here; the contents live in a managed array
        /// rather than in graphics memory, as they do in XNA.
        /// </summary>
        public VertexBuffer(GraphicsDevice device, Type vertexType, int elementCount, BufferUsage usage){
            data = Array.CreateInstance(vertexType, elementCount);
        }

        public void SetData<T>(T[] data) where T : struct{
            Array.Copy(data, this.data, data.Length);
        }
    }

    public class VertexStream{
        internal VertexBuffer source;
        internal int firstVertex;

        public void SetSource(VertexBuffer vb, int offsetInBytes, int vertexStride){
            source = vb;
            firstVertex = offsetInBytes/vertexStride;
        }
    }

    public class RenderState{
        public bool DepthBufferEnable = true;
    }

    /// <summary>
    /// One draw as the device saw it; Parameters holds the effect's values at that moment.
    /// </summary>
    public class RecordedDraw{
        public PrimitiveType PrimitiveType;
        public VertexPositionColor[] Vertices;
        public Dictionary<string, object> Parameters;
        public bool DepthBufferEnable;

        /// <summary>
        /// Each drawn vertex taken through the World value of this draw.
        /// </summary>
        public Vector3[] WorldPositions(){
            Matrix world = (Matrix) Parameters["World"];
            return Vertices.Select(v => Vector3.Transform(v.Position, world)).ToArray();
        }
    }

    public class GraphicsDevice{
        public readonly RenderState RenderState = new RenderState();
        public readonly VertexStream[] Vertices = {new VertexStream()};
        public VertexDeclaration VertexDeclaration;
        public readonly List<RecordedDraw> Draws = new List<RecordedDraw>();
        internal EffectPass activePass;

        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount){
            VertexStream stream = Vertices[0];
            Record(primitiveType, stream.source == null ? null : stream.source.data, stream.firstVertex + startVertex,
                primitiveCount);
        }

        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset,
            int primitiveCount) where T : struct{
            Record(primitiveType, vertexData, vertexOffset, primitiveCount);
        }

        private void Record(PrimitiveType primitiveType, Array data, int first, int primitiveCount){
            if (VertexDeclaration == null){
                throw new InvalidOperationException("A vertex declaration must be set before drawing.");
            }
            if (activePass == null){
                throw new InvalidOperationException("An effect pass must be begun before drawing.");
            }
            int count = primitiveCount*(primitiveType == PrimitiveType.LineList ? 2 : 3);
            if (data == null || first < 0 || first + count > data.Length){
                throw new InvalidOperationException("The draw runs past the vertex data.");
            }
            // Array.Copy into a VertexPositionColor array is how the stub records a draw, so only
            // that vertex type can be drawn. XNA accepts any vertex struct.
            VertexPositionColor[] vertices = new VertexPositionColor[count];
            Array.Copy(data, first, vertices, 0, count);
            Draws.Add(new RecordedDraw{
                PrimitiveType = primitiveType,
                Vertices = vertices,
                Parameters = activePass.effect.Parameters.Values(),
                DepthBufferEnable = RenderState.DepthBufferEnable
            });
        }
    }
}
