// Line effect of DebugRenderer: every vertex is placed by World, View and Projection, and every
// line is drawn in the one colour LineColour.
float4x4 World;
float4x4 View;
float4x4 Projection;
float4 LineColour;

struct VertexShaderInput
{
    float4 Position : POSITION0;
};

struct VertexShaderOutput
{
    float4 Position : POSITION0;
};

VertexShaderOutput VertexShaderFunction(VertexShaderInput input)
{
    VertexShaderOutput output;
    output.Position = mul(mul(mul(input.Position, World), View), Projection);
    return output;
}

float4 PixelShaderFunction(VertexShaderOutput input) : COLOR0
{
    return LineColour;
}

technique LineColourTechnique
{
    pass Pass0
    {
        VertexShader = compile vs_2_0 VertexShaderFunction();
        PixelShader = compile ps_2_0 PixelShaderFunction();
    }
}
