// Stand-in for XNA Framework 3.1's Microsoft.Xna.Framework namespace, which can't be had here:
// only the members that the library calls, with the math handed to System.Numerics, whose
// row-vector conventions are XNA's own.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace Microsoft.Xna.Framework{
    public struct Vector3{
        public float X, Y, Z;

        public Vector3(float value) : this(value, value, value){
        }

        public Vector3(float x, float y, float z){
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 One{
            get { return new Vector3(1f); }
        }

        internal N.Vector3 ToNumerics(){
            return new N.Vector3(X, Y, Z);
        }

        internal static Vector3 From(N.Vector3 v){
            return new Vector3(v.X, v.Y, v.Z);
        }

        public float Length(){
            return ToNumerics().Length();
        }

        public void Normalize(){
            this = From(N.Vector3.Normalize(ToNumerics()));
        }

        public static Vector3 Transform(Vector3 position, Matrix matrix){
            return From(N.Vector3.Transform(position.ToNumerics(), matrix.m));
        }

        public static Vector3 operator +(Vector3 a, Vector3 b){
            return From(a.ToNumerics() + b.ToNumerics());
        }

        public static Vector3 operator -(Vector3 a, Vector3 b){
            return From(a.ToNumerics() - b.ToNumerics());
        }

        public static Vector3 operator -(Vector3 v){
            return From(-v.ToNumerics());
        }

        public static Vector3 operator *(Vector3 v, float scale){
            return From(v.ToNumerics()*scale);
        }

        /// <summary>
        /// Unlike XNA's Vector3.ToString, which gives "{X:1 Y:2 Z:3}", this stub prints "(1, 2, 3)"
        /// with at most three decimals.
        /// </summary>
        public override string ToString(){
            return string.Format("({0:0.###}, {1:0.###}, {2:0.###})", X, Y, Z);
        }
    }

    public struct Vector4{
        public float X, Y, Z, W;

        public Vector4(float x, float y, float z, float w){
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        /// <summary>
        /// Unlike XNA's "{X:… Y:… Z:… W:…}" form, this stub prints the four values in parentheses
        /// with at most three decimals.
        /// </summary>
        public override string ToString(){
            return string.Format("({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", X, Y, Z, W);
        }
    }

    public struct Point{
        public int X, Y;

        public Point(int x, int y){
            X = x;
            Y = y;
        }
    }

    public static class MathHelper{
        public const float Pi = (float) Math.PI;
        public const float TwoPi = (float) (Math.PI*2);
        public const float PiOver2 = (float) (Math.PI/2);
    }

    public struct Matrix{
        /// <summary>
        /// XNA's Matrix exposes public M11 to M44 fields; this stub hides all sixteen inside one
        /// internal System.Numerics matrix.
        /// </summary>
        internal N.Matrix4x4 m;

        internal Matrix(N.Matrix4x4 m){
            this.m = m;
        }

        public static Matrix Identity{
            get { return new Matrix(N.Matrix4x4.Identity); }
        }

        public static Matrix CreateScale(float scale){
            return new Matrix(N.Matrix4x4.CreateScale(scale));
        }

        public static Matrix CreateScale(Vector3 scales){
            return new Matrix(N.Matrix4x4.CreateScale(scales.ToNumerics()));
        }

        public static Matrix CreateScale(float x, float y, float z){
            return new Matrix(N.Matrix4x4.CreateScale(x, y, z));
        }

        public static Matrix CreateTranslation(Vector3 position){
            return new Matrix(N.Matrix4x4.CreateTranslation(position.ToNumerics()));
        }

        public static Matrix CreateRotationX(float radians){
            return new Matrix(N.Matrix4x4.CreateRotationX(radians));
        }

        public static Matrix CreateRotationY(float radians){
            return new Matrix(N.Matrix4x4.CreateRotationY(radians));
        }

        public static Matrix CreateRotationZ(float radians){
            return new Matrix(N.Matrix4x4.CreateRotationZ(radians));
        }

        public static Matrix CreateWorld(Vector3 position, Vector3 forward, Vector3 up){
            return new Matrix(N.Matrix4x4.CreateWorld(position.ToNumerics(), forward.ToNumerics(), up.ToNumerics()));
        }

        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float near, float far){
            return new Matrix(N.Matrix4x4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, near, far));
        }

        public static Matrix operator *(Matrix a, Matrix b){
            return new Matrix(a.m*b.m);
        }

        public Vector3 Translation{
            get { return Vector3.From(m.Translation); }
            set { m.Translation = value.ToNumerics(); }
        }

        public Vector3 Right{
            get { return new Vector3(m.M11, m.M12, m.M13); }
        }

        public Vector3 Up{
            get { return new Vector3(m.M21, m.M22, m.M23); }
        }

        public Vector3 Backward{
            get { return new Vector3(m.M31, m.M32, m.M33); }
        }

        public Vector3 Forward{
            get { return -Backward; }
        }
    }

    public class BoundingFrustum{
        private readonly Matrix viewProjection;

        public BoundingFrustum(Matrix value){
            viewProjection = value;
        }

        /// <summary>
        /// The near plane's corners (top left, top right, bottom right, bottom left), then the far
        /// plane's in the same order: the clip-space cube's corners taken back through the inverse.
        /// </summary>
        public Vector3[] GetCorners(){
            N.Matrix4x4 inverse;
            N.Matrix4x4.Invert(viewProjection.m, out inverse);
            float[] x = {-1, 1, 1, -1};
            float[] y = {1, 1, -1, -1};
            Vector3[] corners = new Vector3[8];
            for (int i = 0; i < 8; i++){
                N.Vector4 p = N.Vector4.Transform(new N.Vector4(x[i%4], y[i%4], i/4, 1), inverse);
                corners[i] = new Vector3(p.X/p.W, p.Y/p.W, p.Z/p.W);
            }
            return corners;
        }
    }

    public class GameServiceContainer : IServiceProvider{
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void AddService(Type type, object provider){
            services.Add(type, provider);
        }

        public object GetService(Type type){
            object provider;
            return services.TryGetValue(type, out provider) ? provider : null;
        }
    }
}

namespace Microsoft.Xna.Framework.Input{
    // Placeholder: the library imports this namespace and uses nothing in it.
    internal class InputPlaceholder{
    }
}

namespace Microsoft.Xna.Framework.Audio{
    // Placeholder: the library imports this namespace and uses nothing in it.
    internal class AudioPlaceholder{
    }
}

namespace Microsoft.Xna.Framework.Storage{
    // Placeholder: the library imports this namespace and uses nothing in it.
    internal class StoragePlaceholder{
    }
}
