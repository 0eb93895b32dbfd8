namespace LanmeLin{
    /// <summary>
    /// The kinds of shape a DebugRendererPrimitive can be. Each value indexes a geometry slot in
    /// DebugRendererPrimitiveGeometry, so all stay below its ten slots.
    /// </summary>
    public enum DebugRendererPrimitiveType{
        Line,
        Arrow,
        Bone,
        Plane,
        Sphere,
        Circle,
        Box,
        CapsuleTube
    }
}
